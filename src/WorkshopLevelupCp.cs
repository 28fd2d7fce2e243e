/*
 * Fills the workshop dialog's upgrade section. It sets the title and description from the workshop
 * type, then shows either a max-level notice or the next level's time, material and energy costs.
 * It rebuilds on show and, while shown, on level, bag and property change notifications. The
 * levelup button is enabled only when the player has every listed material and enough current
 * energy.
 */
using UnityEngine;
using UnityEngine.UI;

using Security = CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 工作台等级提升内容整个组
/// </summary>
public class WorkshopLevelupCp : CEDialogComponent
{
    #region 继承函数
    public override void OnShow()
    {
        CopyEngineFacade.NOTIFY.AddListener("notify::WorkshopLevelChange", Refresh);
        CopyEngineFacade.NOTIFY.AddListener("notify::playerVoBagListChange", Refresh);
        CopyEngineFacade.NOTIFY.AddListener("notify::playerVoPropertyChange", Refresh);
        Refresh();
    }
    public override void OnHide()
    {
        CopyEngineFacade.NOTIFY.RemoveListener("notify::WorkshopLevelChange", Refresh);
        CopyEngineFacade.NOTIFY.RemoveListener("notify::playerVoBagListChange", Refresh);
        CopyEngineFacade.NOTIFY.RemoveListener("notify::playerVoPropertyChange", Refresh);
    }
    #endregion
    #region 私有函数
    private void Refresh()
    {
        // mDialog must derive from WorkshopDialogBasic, which supplies the workshop type and every
        // text field set here.
        var selfDlg = (WorkshopDialogBasic)mDialog;
        string workshopName = CopyEngineFacade.I18N.GetText(selfDlg.workshopType + "_Name");
        string workshopDesc = CopyEngineFacade.I18N.GetText(selfDlg.workshopType + "_Desc");
        Security.ObscuredInt currentLevel = VoManger.instance.gameVo.GetWorkshopLevelByType(selfDlg.workshopType);
        int maxLevel = MetaWorkshopConfig.instance.GetWorkshopMaxLevel(selfDlg.workshopType);
        string titleMsg = null;
        // Level 0 uses a title template without a level number; from level 1 on, the template gets
        // the name and the current level.
        if ((int)currentLevel > 0)
        {
            titleMsg = CopyEngineFacade.I18N.GetText("Dialog_WorkShop_02");
            titleMsg = string.Format(titleMsg, workshopName, currentLevel);
        }
        else
        {
            titleMsg = CopyEngineFacade.I18N.GetText("Dialog_WorkShop_08");
            titleMsg = string.Format(titleMsg, workshopName);
        }

        selfDlg.workshopTitleTF.text = titleMsg;
        selfDlg.workshopDestTF.text = workshopDesc;

        // Example: with a maximum of 5, level 5 shows the notice, while level 4 shows the costs
        // for level 5.
        if ((int)currentLevel >= maxLevel)
        {
            selfDlg.reachMaxLevelTF.gameObject.SetActive(true);
            selfDlg.canLevelupGroup.SetActive(false);
        }
        else
        {
            selfDlg.reachMaxLevelTF.gameObject.SetActive(false);
            selfDlg.canLevelupGroup.SetActive(true);
            DoRefreshLevelupGroup((int)currentLevel + 1);
        }
    }
    /// <summary>
    /// 刷新升级到下一级附带的资料
    /// </summary>
    private void DoRefreshLevelupGroup(int _nextLevel)
    {
        var selfDlg = (WorkshopDialogBasic)mDialog;
        MetaWorkShopLevelInfo nextLevelInfo = MetaWorkshopConfig.instance.GetWorkshopLevelInfo(selfDlg.workshopType, _nextLevel);
        float hour = GameDateTime.GetHour(nextLevelInfo.timeCost);
        selfDlg.workshopLevelupTimeCostTF.text = hour + " " + CopyEngineFacade.I18N.GetText("Common_Hour");

        bool btnCanInteractable = true;

        for (int i = 0; i < selfDlg.levelupItemArray.Length; i++)
        {
            ItemIcon icon = selfDlg.levelupItemArray[i];
            // Slots beyond the cost list get null and their icons are hidden. Amounts here are
            // unscaled, matching the mediator's level-up deduction.
            MetaCombineInfo combin = i >= nextLevelInfo.itemCost.Length ? null : nextLevelInfo.itemCost[i];
            if (combin != null)
            {
                icon.gameObject.SetActive(true);
                int playHaveItemNum = VoManger.instance.playerVo.GetBagNoDurabilityItemNumByMetaID(combin.metaID);
                ItemIcon.DisplayAsItemCostIcon(icon, combin.metaID, playHaveItemNum, combin.num);
                if (combin.num > playHaveItemNum)
                {
                    btnCanInteractable = false;
                }
            }
            else
            {
                icon.gameObject.SetActive(false);
            }
        }

        // The energy text turns red when current energy is below the cost; for example, a cost of
        // 20 with 15 energy shows a red -20.
        selfDlg.workshopLevelupEnergyCostTF.text = (int)VoManger.instance.playerVo.property.currentEnergy >= nextLevelInfo.energyCost
            ? "-" + nextLevelInfo.energyCost
            : "<color=red>-" + nextLevelInfo.energyCost + "</color>";
        selfDlg.levelupBtn.interactable = btnCanInteractable && ((int)VoManger.instance.playerVo.property.currentEnergy >= nextLevelInfo.energyCost);
    }
    #endregion
}
