/*
 * Carries out the actions the workshop dialogs request by notification: upgrading a workshop,
 * crafting an item and sleeping in the bed. Each handler reads the current game and player data,
 * deducts materials, energy or hunger, and advances the game clock by the configured time. It then
 * updates state and posts follow-up notifications and a statistics event. The handlers do not
 * check affordability themselves; the dialogs enable their buttons only when the costs are
 * covered.
 */
using System.Collections.Generic;
using Code.Data.Vo.Player;

using Security = CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 处理工作台界面确认按钮的点击建造Item的功能
/// </summary>
public class WorkshopDialogMediator : CEMediatorBasic
{
    public override void RegisterEvent()
    {
        CopyEngineFacade.NOTIFY.AddListener<string>("notify::WorkshopClickLevelupBtn", OnReceiveLevelupShop);
        CopyEngineFacade.NOTIFY.AddListener<string>("notify::WorkshopClickCombineBtn", OnReceiveClickCombineBtn);
        CopyEngineFacade.NOTIFY.AddListener<int>("notify::WorkshopClickSleepBtn", OnReceiveClickSleepBtn);
    }
    #region Workshop Levelup Shop
    /// <summary>
    /// 玩家点击升级工作台按钮
    /// </summary>
    private void OnReceiveLevelupShop(string _workshopType)
    {
        Security.ObscuredInt currentLevel = VoManger.instance.gameVo.GetWorkshopLevelByType(_workshopType);

        // Costs come from the level being reached, so at level 2 the entry for level 3 is read.
        MetaWorkShopLevelInfo nextLevelupInfo = MetaWorkshopConfig.instance.GetWorkshopLevelInfo(_workshopType, (int)currentLevel + 1);
        for (int i = 0; i < nextLevelupInfo.itemCost.Length; i++)
        {
            MetaCombineInfo itemCost = nextLevelupInfo.itemCost[i];
            // Level-up material amounts are deducted unscaled, unlike crafting, which applies the
            // item cost percentage.
            PlayerVoHanlder.SubNoDurabilityItem(itemCost.metaID, itemCost.num);
        }
        VoManger.instance.playerVo.property.SubEnergy(nextLevelupInfo.energyCost);
        VoManger.instance.gameVo.date.AddSecond(nextLevelupInfo.timeCost);

        //这时候是点击升级，此时currentLevel的等级才是升级之前的
        VoManger.instance.gameVo.SetWorkshopLevelByType(_workshopType, (int)currentLevel + 1);

        // The levelup and combine-list components listen for this and rebuild from the new level.
        CopyEngineFacade.NOTIFY.LaterBroadcast("notify::WorkshopLevelChange");

        // Going from level 0 to 1 posts no floating message; later upgrades do.
        if ((int)currentLevel > 0)
        {
            var msg = CopyEngineFacade.I18N.GetText("FlyMsg_01");
            CopyEngineFacade.NOTIFY.LaterBroadcast("notfy::UICommonShowFlyMsg", msg);
        }
        // The statistics event records the new level, not the old one.
        GameStatistics.instance.CustomEvent("levelUpWorkshop", new Dictionary<string, string>() { { "type", _workshopType }, { "level", "" + ((int)currentLevel + 1) } });
    }

    #endregion
    #region Workshop Combine Shop
    /// <summary>
    /// 玩家点击制作按钮
    /// </summary>
    private void OnReceiveClickCombineBtn(string _metaID)
    {
        MetaItem currentMeta = MetaItemConfig.instance.GetMetaItemByID(_metaID);

        float workshopPercent = VoManger.instance.gameVo.GetItemCostPercent(_metaID);
        for (int i = 0; i < currentMeta.itemCost.Length; i++)
        {
            MetaCombineInfo itemCost = currentMeta.itemCost[i];
            // The amount is rounded up after scaling, which matches the figure the crafting row
            // displays and checks.
            int realUseNum = UnityEngine.Mathf.CeilToInt(itemCost.num * workshopPercent);
            PlayerVoHanlder.SubNoDurabilityItem(itemCost.metaID, realUseNum);
        }

        // The crafted output is added with the meta's gain count and durability before hunger and
        // energy are taken.
        VoManger.instance.playerVo.AddItemVoNumInBag(_metaID, currentMeta.gainNum, currentMeta.durability);

        int useHungry = UnityEngine.Mathf.CeilToInt(currentMeta.hungryCost * (float)VoManger.instance.gameVo.hungryCostPercent);
        int useEnergy = UnityEngine.Mathf.CeilToInt(currentMeta.energyCost * (float)VoManger.instance.gameVo.energyCostPercent);
        PlayerProperty pp = VoManger.instance.playerVo.property;
        pp.SubHungry(useHungry);
        pp.SubEnergy(useEnergy);

        VoManger.instance.gameVo.date.AddSecond(currentMeta.timeCost);

        string msg = CopyEngineFacade.I18N.GetText("FlyMsg_02");
        string itemName = CopyEngineFacade.I18N.GetText(_metaID + "_Name");
        msg = string.Format(msg, itemName, "" + currentMeta.gainNum);
        CopyEngineFacade.NOTIFY.LaterBroadcast("notfy::UICommonShowFlyMsg", msg);

        GameStatistics.instance.CustomEvent("combinItem", new Dictionary<string, string>() { { "ID", _metaID } });
    }
    #endregion
    #region Workshop Bed Shop
    /// <summary>
    /// 玩家点击休息Cell红的休息按钮
    /// </summary>
    private void OnReceiveClickSleepBtn(int _index)
    {
        Security.ObscuredInt currentLevel = VoManger.instance.gameVo.GetWorkshopLevelByType("Bed");
        // The sleep option is chosen by the current bed level and the index of the cell that was
        // clicked.
        MetaWorkshopSleepInfo sleepInfo = MetaWorkshopConfig.instance.GetSleepInfoByLevelAndIndex((int)currentLevel, _index);
        PlayerProperty pp = VoManger.instance.playerVo.property;
        {
            //消耗的饥饿度
            int useHungry = UnityEngine.Mathf.CeilToInt(sleepInfo.hungryCost * (float)VoManger.instance.gameVo.hungryCostPercent);
            //为玩家增加的血量
            int addBlood = UnityEngine.Mathf.FloorToInt((float)sleepInfo.gainBloodPercent * (int)pp.maxBlood * 0.01f);
            //为玩家增加的体力
            int addEnergy = UnityEngine.Mathf.FloorToInt((float)sleepInfo.gainEnergyPercent * (int)pp.maxEnergy * 0.01f);

            pp.AddBlood(addBlood);
            pp.AddEnergy(addEnergy);
            pp.SubHungry(useHungry);
            VoManger.instance.gameVo.date.AddSecond(sleepInfo.timeCost);

            var paramDic = new Dictionary<string, string>();
            paramDic.Add("bedLevel", "" + currentLevel);
            paramDic.Add("sleepType", "" + _index);
            GameStatistics.instance.CustomEvent("sleepInBed", paramDic);
        } {
            // Every sleep also adds this buff. The clock has already been advanced, so with the
            // clock at 1000 after sleeping and a buff time of 600, the buff finishes at 1600.
            Code.Data.Vo.Player.Buff.BuffVo buff = new Code.Data.Vo.Player.Buff.BuffVo();
            buff.buffID = "Buff001";
            buff.durationTime = sleepInfo.sleepBuffTime;
            buff.finishTime = (int)VoManger.instance.gameVo.date.secondFromStart + buff.durationTime;
            VoManger.instance.playerVo.AddBuffVo(buff);
        }
    }

    #endregion
}
