/*
 * Per-run game state: NPC death count, game clock, cost multipliers, three workshop levels,
 * unlocked item IDs, a storage chest, rebirth count, used NPC IDs and a boolean switch record.
 * Most numbers are stored as ObscuredInt or ObscuredFloat. GetItemCostPercent maps an item's
 * configured type to one of the category multipliers. The workshop getter and setter map the type
 * strings from MetaWorkshopConfig to the matching level field.
 */
using Code.Data.Vo.Game.BooleanSwitch;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

[System.Serializable]
public class GameVo
{
    public ObscuredInt npcDeadNum;
    /// <summary>
    /// 刷新时间变化时间的setter里面调用VoManger.instance.playerVo.RecalcuateBuffOnTimeChange();
    /// </summary>
    public GameDateTime date;

    //独立计算的数值
    public ObscuredFloat hungryCostPercent = 1;
    public ObscuredFloat energyCostPercent = 1;
    //equip,weapon,food,material
    public ObscuredFloat weaponSubTypeCostPercent = 1;
    public ObscuredFloat foodSubTypeCostPercent   = 1;
    public ObscuredFloat materialTypeCostPercent   = 1;
    public ObscuredFloat equipSubTypeCostPercent   = 1;

    public ObscuredInt toolWorkshopLevel = 0;
    public ObscuredInt bedWorkshopLevel = 0;
    public ObscuredInt foodWorkshopLevel = 0;

    //item meta id list
    public List<ObscuredString> unlockItemArray;

    //临时仓库，无限，不值得搞红点等逻辑
    public ChestVo storageBox;

    /// <summary>
    /// 当前重生的次数  0 代表第一次存储的值
    /// </summary>
    public int rebornTime = 0;

    public bool isValidData;
    public List<string> alreadyUsedNpcIDList;

    //直接判断 ObscuredInt 会出错
    public bool isAlreadyPopVoteForAsk = false;

    public GameVo()
    {
        isValidData = false;
        isAlreadyPopVoteForAsk = false;
        unlockItemArray = new List<ObscuredString>();
        alreadyUsedNpcIDList = new List<string>();

        storageBox = new ChestVo();

        date = new GameDateTime();
        // switchVo is declared at the end of the class but is created here, so a fresh instance
        // never has it null.
        switchVo = new BooleanSwitchVo ();

        rebornTime = 0;

        npcDeadNum = 0;
    }

    /// <summary>
    /// Looks the item up in MetaItemConfig. An unknown ID or an unlisted type logs an error and
    /// yields 1. Throwable items share the weapon multiplier.
    /// </summary>
    public float GetItemCostPercent(string _finalItemMetaID)
    {
        MetaItem itemMeta = MetaItemConfig.instance.GetMetaItemByID(_finalItemMetaID);
        if (itemMeta == null)
        {
            UnityEngine.Debug.LogError("Unknow npcMetaID: " + _finalItemMetaID);
            return 1;
        }
        switch(itemMeta.type)
        {
            case MetaItem.ITEM_TYPE.THROWABLE:
            case MetaItem.ITEM_TYPE.WEAPON:
                return weaponSubTypeCostPercent;
            case MetaItem.ITEM_TYPE.FOOD:
                return foodSubTypeCostPercent;
            case MetaItem.ITEM_TYPE.MATERIAL:
                return materialTypeCostPercent;
            case MetaItem.ITEM_TYPE.EQUIPMENT:
                return equipSubTypeCostPercent;
            default:
                UnityEngine.Debug.LogError("Unknow item type: " + itemMeta.type);
                return 1f;
        }
    } 

	/// <summary>
	/// An unknown type string logs an error and returns level 0.
	/// </summary>
	public ObscuredInt GetWorkshopLevelByType(string _type)
	{
		switch (_type)
		{
			case MetaWorkshopConfig.WORKSHOP_TYPE_FOOD:
				return foodWorkshopLevel;
			case MetaWorkshopConfig.WORKSHOP_TYPE_BED:
				return bedWorkshopLevel;
			case MetaWorkshopConfig.WORKSHOP_TYPE_TOOL:
				return toolWorkshopLevel;
			default:
				UnityEngine.Debug.LogError("unknow workshop type: " + _type);
				return 0;
		}
	}

	/// <summary>
	/// An unknown type string is logged and leaves every level unchanged.
	/// </summary>
	public void SetWorkshopLevelByType(string _type, int _level)
	{
		switch (_type)
		{
			case MetaWorkshopConfig.WORKSHOP_TYPE_FOOD:
				 foodWorkshopLevel = _level ;
				 break;
			case MetaWorkshopConfig.WORKSHOP_TYPE_BED:
				 bedWorkshopLevel = _level;
				 break;
			case MetaWorkshopConfig.WORKSHOP_TYPE_TOOL:
				 toolWorkshopLevel = _level;
				 break;
			default:
				UnityEngine.Debug.LogError("unknow workshop type: " + _type);
				break;
		}
	}

    //未来开启 switch
    public BooleanSwitchVo switchVo;
}
