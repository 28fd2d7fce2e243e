using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every dialog prefab script. CEDialogManger drives Initialize and OnShow; Close runs the
/// OnHide chain and destroys the dialog.
/// </summary>
public class CEDialogBasic : MonoBehaviour
{
    private readonly List<CEDialogComponent> mSubComponentList = new List<CEDialogComponent>();
    private bool mIsClosed;

    #region lifecycle
    public virtual void Initialize()
    {
    }

    public virtual void OnShow()
    {
    }

    public virtual void OnShow<T>(T _arg1)
    {
    }

    public virtual void OnShow<T, U>(T _arg1, U _arg2)
    {
    }

    public virtual void OnShow<T, U, V>(T _arg1, U _arg2, V _arg3)
    {
    }

    public virtual void OnHide()
    {
    }
    #endregion

    /// <summary>
    /// Hides the dialog, then its sub-components, and destroys it; a second call does nothing.
    /// </summary>
    public void Close()
    {
        if (mIsClosed)
        {
            return;
        }
        mIsClosed = true;
        OnHide();
        foreach (var subComponent in mSubComponentList)
        {
            subComponent.OnHide();
        }
        Destroy(gameObject);
    }

    protected void AddSubComponent(CEDialogComponent _subComponent)
    {
        mSubComponentList.Add(_subComponent);
        _subComponent.AttachToDialog(this);
    }

    /// <summary>
    /// Called by the manager after the dialog's own OnShow, whether or not that calls base.
    /// </summary>
    internal void ShowSubComponents()
    {
        foreach (var subComponent in mSubComponentList)
        {
            subComponent.OnShow();
        }
    }
}
