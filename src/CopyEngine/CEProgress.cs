using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A fill bar: setting value fills the image and then calls OnProgressValueChange.
/// </summary>
public class CEProgress : MonoBehaviour
{
    public Image progress;

    public float value
    {
        get { return progress.fillAmount; }
        set
        {
            progress.fillAmount = Mathf.Clamp01(value);
            OnProgressValueChange();
        }
    }

    protected virtual void OnProgressValueChange()
    {
    }
}
