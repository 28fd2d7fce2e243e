/*
 * Refreshes every sleep cell of its bed dialog. It does this on show and, while shown, on workshop
 * level or player property change notifications. It passes the dialog to each cell so the cell can
 * close it after a sleep is chosen.
 */
using UnityEngine;
using UnityEngine.UI;
using Security = CodeStage.AntiCheat.ObscuredTypes;
/// <summary>
/// 显示所有可用的睡眠模块
/// </summary>
public class WorkshopSleepListCp : CEDialogComponent
{
    #region 继承函数
    public override void OnShow()
    {
        CopyEngineFacade.NOTIFY.AddListener("notify::WorkshopLevelChange", Refresh);
        CopyEngineFacade.NOTIFY.AddListener("notify::playerVoPropertyChange", Refresh);
        Refresh();
    }
    public override void OnHide()
    {
        CopyEngineFacade.NOTIFY.RemoveListener("notify::WorkshopLevelChange", Refresh);
        CopyEngineFacade.NOTIFY.RemoveListener("notify::playerVoPropertyChange", Refresh);
    }
    #endregion
    #region 私有函数
    private void Refresh()
    {
        // mDialog must be a BedWorkshopDialog, or the cast throws.
        var ownDlg = (BedWorkshopDialog)mDialog;
        foreach (var each in ownDlg.allSleepCellRender)
        {
            each.Refresh(ownDlg);
        }
    }
    #endregion
}
