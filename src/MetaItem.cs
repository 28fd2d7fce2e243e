/*
 * JSON row describing one item type: its category, wear slot, effects, crafting cost, trade and
 * unlock values.
 */
using UnityEngine;

[System.Serializable]
public class MetaItem {

	public enum ITEM_TYPE {
		MATERIAL = 1, EQUIPMENT = 2, THROWABLE = 3, WEAPON = 4, FOOD = 5,
	}

	/// <summary>
	/// NONE is -1 and the other members start at 1, so a field left at its default 0 matches no
	/// member of either enum.
	/// </summary>
	public enum ITEM_WEAR_TYPE {
		NONE = -1, EQUIPMENT_HAT = 1, EQUIPMENT_SHIRT = 2, EQUIPMENT_BAG = 3, WEAPON = 4, USEABLE = 5
    }

    public int durability;
    public MetaItemEffect[] effect;
    public int energyCost;
    public int gainNum;
    public int hungryCost;
    public string ID;
    public int isUnlockByDiamond;
    public MetaCombineInfo[] itemCost;

    public int sortOrder;
    public int stack;
    public int timeCost;
    public int tradeValue;
    public ITEM_TYPE type;
    public int unlockPrice;
    public ITEM_WEAR_TYPE wearType;
    public int weight;
    public int workShopLevel;

    //wild, indoor, normal
    public int workShopSubType;

    //npcShop
    public string workShopType;

    public MetaCombineInfo[] boxItemInfo;

    public int outBuyType;

    public int outBuyPrice;

    public int isShowInPrepare;

	/// <summary>
	/// Only FOOD counts as useable; every other type, THROWABLE included, returns false.
	/// </summary>
	public bool isUseable {
		get {
			if (type == ITEM_TYPE.FOOD) {
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Only WEAPON items track durability; every other type returns false.
	/// </summary>
	public bool isHaveDurability {
		get {
			if (type == ITEM_TYPE.WEAPON) {
				return true;
			}
			return false;
		}
	}
}
