/*
 * Listens for two notifications that carry a message string, one for errors and one for ordinary
 * messages. For each one it spawns a floating message from the prefab. It parents the message
 * under this object, places it at the start placeholder's position and starts it, with red text
 * only for errors.
 */
using UnityEngine;

/// <summary>
/// 飞行通知的管理类
/// </summary>
public class GUIFlyMsgManger : MonoBehaviour
{
    public GameObject FlyMsgPrefab;
    public GameObject flyMsgStartPH;
    void Start()
    {
        CopyEngineFacade.NOTIFY.AddListener<string>("notify::UICommonShowErrorMsg", OnReceiveShowErrorMsg);
        CopyEngineFacade.NOTIFY.AddListener<string>("notfy::UICommonShowFlyMsg", OnReceiveShowCommonMsg);
    }

    private void OnReceiveShowErrorMsg(string _msg)
    {
        DoFlyMsg(_msg, true);
    }
    private void OnReceiveShowCommonMsg(string _msg)
    {
        DoFlyMsg(_msg, false);
    }
    private void DoFlyMsg(string _msg, bool _isError)
    {
        var go = GeneralUtils.CECloneFromPool(FlyMsgPrefab);
        GUIFlyMsg flyMsg = go.GetComponent<GUIFlyMsg>();
        go.transform.SetParent(transform);
        go.transform.position = flyMsgStartPH.transform.position;
        flyMsg.ShowError(_msg, _isError);
    }
}
