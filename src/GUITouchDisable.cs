/*
 * Blocks further UI touches by toggling a child named Blocker. A disable-touch notification shows
 * the child and an enable-touch notification hides it. Listeners are registered only while this
 * component is enabled.
 */
using UnityEngine;

/// <summary>
/// 禁止玩家在当前界面继续点击操作
/// </summary>
public class GUITouchDisable : MonoBehaviour
{
    void Start()
    {
        // Needs a direct child named Blocker, which starts hidden.
        mBlocker = transform.Find("Blocker").gameObject;
        mBlocker.SetActive(false);
    }
    private void OnEnable()
    {
        CopyEngineFacade.NOTIFY.AddListener("notify::GUIEnableTouch", OnReceiveEnableTouch);
        CopyEngineFacade.NOTIFY.AddListener("notify::GUIDisableTouch", OnReceiveDisableTouch);
    }
    private void OnDisable()
    {
        CopyEngineFacade.NOTIFY.RemoveListener("notify::GUIEnableTouch", OnReceiveEnableTouch);
        CopyEngineFacade.NOTIFY.RemoveListener("notify::GUIDisableTouch", OnReceiveDisableTouch);
    }

    #region cache
    private GameObject mBlocker;
    #endregion
    private void OnReceiveDisableTouch()
    {
        mBlocker.SetActive(true);
    }
    private void OnReceiveEnableTouch()
    {
        mBlocker.SetActive(false);
    }
}
