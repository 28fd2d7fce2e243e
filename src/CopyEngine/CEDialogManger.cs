using System;
using UnityEngine;

/// <summary>
/// Pops dialogs by prefab name. Each pop makes a fresh instance from Prefab/Dialog/&lt;name&gt;
/// under the scene's "Canvas", newest on top, and returns it once it is shown.
/// </summary>
public class CEDialogManger
{
    public const string DIALOG_PREFAB_PATH = "Prefab/Dialog/";
    public const string DIALOG_ROOT_NAME = "Canvas";

    public static readonly CEDialogManger instance = new CEDialogManger();

    public CEDialogBasic PopDialog(string _name)
    {
        return DoPopDialog(_name, dialog => dialog.OnShow());
    }

    public CEDialogBasic PopDialog<T>(string _name, T _arg1)
    {
        return DoPopDialog(_name, dialog => dialog.OnShow(_arg1));
    }

    public CEDialogBasic PopDialog<T, U>(string _name, T _arg1, U _arg2)
    {
        return DoPopDialog(_name, dialog => dialog.OnShow(_arg1, _arg2));
    }

    /// <summary>
    /// Initialize, then the dialog's own OnShow, then the sub-components' OnShow: sub-components
    /// read what the dialog's OnShow has set.
    /// </summary>
    private CEDialogBasic DoPopDialog(string _name, Action<CEDialogBasic> _show)
    {
        var prefab = CopyEngineFacade.RES.GetRes<GameObject>(DIALOG_PREFAB_PATH + _name);
        if (prefab == null)
        {
            return null;
        }
        var root = GameObject.Find(DIALOG_ROOT_NAME);
        var go = root != null ? UnityEngine.Object.Instantiate(prefab, root.transform) : UnityEngine.Object.Instantiate(prefab);
        var dialog = go.GetComponent<CEDialogBasic>();
        if (dialog == null)
        {
            Debug.LogError("Dialog prefab has no CEDialogBasic: " + _name);
            UnityEngine.Object.Destroy(go);
            return null;
        }
        dialog.Initialize();
        _show(dialog);
        dialog.ShowSubComponents();
        return dialog;
    }
}
