/*
 * Workshop dialog for a bed that attaches a level-up and a sleep-list sub-component at setup and,
 * each time it opens, shows a blocking cover while the player holds the buff with ID "Buff001".
 */
using Code.Data.Meta.Json.WorkshopConfig;
using UnityEngine;
public class BedWorkshopDialog : WorkshopDialogBasic
{
    public WorkshopSleepInfoCellRender[] allSleepCellRender;
    public GameObject canNotSleepCover;

    public override void Initialize()
    {
        this.AddSubComponent(new WorkshopLevelupCp());
        this.AddSubComponent(new WorkshopSleepListCp());
    }

    public override void OnShow()
    {
        RefreshCanNotSleepCover();
        base.OnShow();
    }

    public override void OnHide()
    {
        base.OnHide();
    }

    private void RefreshCanNotSleepCover()
    {
        bool isCanNotSleep = VoManger.instance.playerVo.GetBuffVoByID("Buff001") != null;
        canNotSleepCover.SetActive(isCanNotSleep);
    }
}
