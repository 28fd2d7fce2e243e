/// <summary>
/// 显示玩家目前的悲惨状态
/// </summary>
public class PlayerHealthTipsCp : CEDialogComponent
{
    /// <summary>
    /// Optional: Refresh skips a null field.
    /// </summary>
    public CETextField playerStatusTipsTF;

    public override void OnShow()
    {
        // Registered on show and removed on hide, so the text only tracks changes while visible;
        // Refresh runs at once to show the current status.
        CopyEngineFacade.NOTIFY.AddListener("notify::playerVoPropertyChange", Refresh);
        Refresh();
    }

    public override void OnHide()
    {
        CopyEngineFacade.NOTIFY.RemoveListener("notify::playerVoPropertyChange", Refresh);
    }

    /// <summary>
    /// Called on show and on property-change events.
    /// </summary>
    public void Refresh()
    {
        if (playerStatusTipsTF != null)
        {
            playerStatusTipsTF.text = GameLogicUtils.GetTipsTextByPlayerStatus();
        }
    }
}
