/*
 * One row of the crafting list. From an item's meta entry it shows the craft time and output. It
 * then shows one of three views: a diamond-lock view, a workshop-level lock message, or the normal
 * view with scaled material, hunger and energy costs. The make button is enabled only when the
 * player has enough of every shown material and enough hunger and energy for the scaled costs.
 * Clicking it blocks touch and runs a two-second fill-down on the cooldown image. It then
 * re-enables touch and broadcasts the item ID so the mediator performs the craft.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using Security = CodeStage.AntiCheat.ObscuredTypes;


public class WorkshopCombineItemCellRender : MonoBehaviour
{
    #region 附属组件
    /// <summary>
    /// 当玩家钻石没有开启时，显示该Group
    /// </summary>
    public GameObject diamondLockGroup;
    /// <summary>
    /// 菜单开启时旁边显示的锁图标与锁开启资料Label
    /// </summary>
    public CETextField lockedTF;
    /// <summary>
    /// 合成需要的时间
    /// </summary>
    public CETextField combineTimeTF;
    /// <summary>
    /// 合成的结果
    /// </summary>
    public ItemIcon combineResultIcon;
    /// <summary>
    /// 消耗的物品的图标
    /// </summary>
    public ItemIcon[] itemCostIconArray;
    /// <summary>
    /// 消耗的能量值
    /// </summary>
    public CETextField energyCostTF;
    /// <summary>
    /// 制作按钮
    /// </summary>
    public Button madeBtn;
    /// <summary>
    /// 制作按钮的CD冷却遮罩
    /// </summary>
    public Image cdCoverImg;
    /// <summary>
    /// 正常显示的Group，如果Item解锁，则此group显示信息
    /// </summary>
    public GameObject normalGroup;
    #endregion
    #region 通用函数
    /// <summary>
    /// 刷新当前Cell的显示内容
    /// </summary>
    public void Refresh(string _metaID)
    {
        // Refresh must run before GetCurrentMeta or the click handler, because both read this
        // cached meta.
        mCurrentMeta = MetaItemConfig.instance.GetMetaItemByID(_metaID);
        float hour = GameDateTime.GetHour(mCurrentMeta.timeCost);
        combineTimeTF.text = hour + " " + CopyEngineFacade.I18N.GetText("Common_Hour");
        ItemIcon.DisplayAsInventoryIcon(combineResultIcon, mCurrentMeta.ID, mCurrentMeta.gainNum);
        RefreshEachGroup();
    }
    /// <summary>
    /// 获取当前Cell数据对应的MetaItem
    /// </summary>
    public MetaItem GetCurrentMeta()
    {
        return mCurrentMeta;
    }
    #endregion
    #region 私有函数
    /// <summary>
    /// 刷新组件每个部分的显示情况
    /// </summary>
    private void RefreshEachGroup()
    {
        //如果当前Item是用钻石解锁的，则判断玩家是否已经解锁
        bool isDiamondLocked = (mCurrentMeta.isUnlockByDiamond == 1 && VoManger.instance.gameVo.unlockItemArray.Contains(mCurrentMeta.ID) == false);
        // The diamond lock applies only when the flag is 1 and the item ID is not in the unlock
        // list. It hides both the normal group and the level message.
        if (isDiamondLocked)
        {
            diamondLockGroup.SetActive(true);
            normalGroup.SetActive(false);
            lockedTF.gameObject.SetActive(false);
        }
        else
        {
            diamondLockGroup.SetActive(false);
            Security.ObscuredInt currentLevel = VoManger.instance.gameVo.GetWorkshopLevelByType(mCurrentMeta.workShopType);
            //检查玩家的工作台等级是否满足制作需求
            if ((int)currentLevel < mCurrentMeta.workShopLevel)
            {
                lockedTF.gameObject.SetActive(true);
                string labelValue = CopyEngineFacade.I18N.GetText("Dialog_WorkShop_03");
                string shopTypeName = CopyEngineFacade.I18N.GetText(mCurrentMeta.workShopType + "_Name");
                // The required level is passed as argument 0 and the localised workshop name as
                // argument 1.
                labelValue = string.Format(labelValue, mCurrentMeta.workShopLevel, shopTypeName);
                lockedTF.text = labelValue;
                normalGroup.SetActive(false);
            }
            else
            {
                lockedTF.gameObject.SetActive(false);
                RefreshNormalGroup();
            }
        }
    }
    /// <summary>
    /// 显示组内的内容
    /// </summary>
    private void RefreshNormalGroup()
    {
        normalGroup.SetActive(true);
        //按钮是否可以点击的变量，默认可以点击
        bool btnCanInteractable = true;
        //refresh itemCost
        var costPercent = VoManger.instance.gameVo.GetItemCostPercent(mCurrentMeta.ID);
        // Icons beyond the meta's cost count are hidden. Costs beyond the icon count are neither
        // shown nor checked.
        for (int i = 0; i < itemCostIconArray.Length; i++)
        {
            var icon = itemCostIconArray[i];
            if (i < mCurrentMeta.itemCost.Length)
            {
                icon.gameObject.SetActive(true);
                var itemCost = mCurrentMeta.itemCost[i];
                int haveNum = VoManger.instance.playerVo.GetBagNoDurabilityItemNumByMetaID(itemCost.metaID);
                // The cost is rounded up after scaling, so 3 needed at a factor of 0.5 becomes
                // ceil(1.5) = 2, the same figure the mediator deducts.
                int costNum = Mathf.CeilToInt(itemCost.num * costPercent);
                ItemIcon.DisplayAsItemCostIcon(icon, itemCost.metaID, haveNum, costNum);
                if (costNum > haveNum)
                {
                    btnCanInteractable = false;
                }
            }
            else
            {
                icon.gameObject.SetActive(false);
            }
        }
        //refresh energyCost
        var pp = VoManger.instance.playerVo.property;
        // The same rounded-up scaled hunger and energy the mediator deducts.
        int useHungry = Mathf.CeilToInt(mCurrentMeta.hungryCost * (float)VoManger.instance.gameVo.hungryCostPercent);
        int useEnergy = Mathf.CeilToInt(mCurrentMeta.energyCost * (float)VoManger.instance.gameVo.energyCostPercent);
        SetNumWithRedColor(energyCostTF, useEnergy, (int)pp.currentEnergy);

        // Hunger affects the button but has no text field here; only energy is displayed.
        if ((int)pp.currentHungry < useHungry || (int)pp.currentEnergy < useEnergy)
        {
            btnCanInteractable = false;
        }

        madeBtn.interactable = btnCanInteractable;
    }
    /// <summary>
    /// 点击制作按钮
    /// </summary>
    public void OnClickMadeBtn()
    {
        SoundManger.instance.PlayFX(SoundManger.FX.ProductionAll);

        CopyEngineFacade.NOTIFY.Broadcast("notify::GUIDisableTouch");
        cdCoverImg.fillAmount = 1f;
        // Touch stays blocked for the whole two-second fill, and the craft notification fires only
        // when the fill finishes.
        cdCoverImg.DOFillAmount(0f, 2f).OnComplete(() =>
        {
            CopyEngineFacade.NOTIFY.Broadcast("notify::GUIEnableTouch");
            CopyEngineFacade.NOTIFY.Broadcast<string>("notify::WorkshopClickCombineBtn", mCurrentMeta.ID);
        });
    }

    public void OnClickGoShopBtn()
    {
    }
    /// <summary>
    /// Shows the need with a minus sign, in red when it exceeds what the player has; for example,
    /// need 5 with 3 on hand gives a red -5.
    /// </summary>
    private void SetNumWithRedColor(CETextField _tf, int _needValue, int _haveValue)
    {
        if (_needValue <= _haveValue)
        {
            _tf.text = "-" + _needValue;
        }
        else
        {
            _tf.text = "<color=red>-" + _needValue + "</color>";
        }
    }
    #endregion
    #region Cache
    private MetaItem mCurrentMeta;
    #endregion
}
