/*
 * Shows one floating message, given as a localisation key or as text, that drifts upward and then
 * hides itself.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 飞行微吼
/// </summary>
public class GUIFlyMsg : MonoBehaviour
{
    public CETextField msgTF;
    public void ShowMsgWithI18NKey(string _key, bool _isError)
    {
        ShowError(CopyEngineFacade.I18N.GetText(_key), _isError);
    }
    public void ShowError(string _msg, bool _isError)
    {
        if (_isError)
        {
            msgTF.text = "<color=red>" + _msg;
        }
        else
        {
            msgTF.text = _msg;
        }

        // The object moves 50 units up over one second, relative to where it starts, and
        // deactivates itself when the rise ends.
        transform.DOMoveY(50f, 1).SetRelative().OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
    #region 生命周期函数
    private void Awake()
    {

    }
    private void OnEnable()
    {

    }
    private void OnDisable()
    {

    }
    #endregion
}
