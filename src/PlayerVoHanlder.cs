/*
 * Static helpers that change the player's bag and stats through VoManger.instance.playerVo.
 * UseItem removes items from the bag, passes each of the item's effects to
 * ChangePlayerPropertyByEffect, which applies the three RECOVER_ kinds to current values, and logs
 * a useItem statistics event; the Sub methods only remove items. RecalcuatePlayerBasicProperty
 * rebuilds the four maxima from base values plus the EQUIP_ADD_MAX_ effects of every equipped item
 * and writes them back.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class PlayerVoHanlder{


	public static void UseItem(ItemVo _vo, int _useNum) {
		// Guards only the stack itself: null or a num below 1 returns with nothing changed.
		if (_vo == null || _vo.num < 1) {
			return;
		}
		VoManger.instance.playerVo.SubItemVoNumInBag(_vo, _useNum);
		// Effects apply once per call whatever _useNum is: using 3 of a food with a +10 blood
		// effect adds 10 blood.
		if (_vo.meta.effect != null) {
			foreach (MetaItemEffect effect in _vo.meta.effect) {
				ChangePlayerPropertyByEffect(effect.type, effect.value);
			}
		}
		// The event records the meta ID and the requested count as strings.
		GameStatistics.instance.CustomEvent("useItem", new Dictionary<string, string>(){
			{"ID", _vo.metaID},
			{"num", "" + _useNum}
		});
	}

	/// <summary>
	/// Finds the bag stack for an item kind without durability, then takes the full UseItem path,
	/// effects and event included.
	/// </summary>
	public static void UseNoDurabilityItem(string _metaID, int _useNum) {
		ItemVo vo = VoManger.instance.playerVo.GetBagNoDurabilityItemVoByMetaID(_metaID);

		UseItem(vo, _useNum);
	}

	/// <summary>
	/// Removes items as UseItem does but applies no effect and logs no event.
	/// </summary>
	public static void SubNoDurabilityItem(string _metaID, int _useNum) {
		ItemVo vo = VoManger.instance.playerVo.GetBagNoDurabilityItemVoByMetaID(_metaID);

		if (vo == null || vo.num < 1)
			return;
		VoManger.instance.playerVo.SubItemVoNumInBag(vo, _useNum);
	}

	/// <summary>
	/// Finds the bag entry with this exact durability and removes one of it; the second argument
	/// selects the entry and is not a count.
	/// </summary>
	public static void SubDurabilityItem(string _metaID, int _durability) {
		ItemVo vo = VoManger.instance.playerVo.GetBagDurabilityItemVo(_metaID, _durability);

		if (vo == null || vo.num < 1)
			return;
		VoManger.instance.playerVo.SubItemVoNumInBag(vo, 1);
	}

	/// <summary>
	/// Values are truncated to int, so 2.9 adds 2; EQUIP_ types and NONE fall through to the
	/// warning.
	/// </summary>
	static void ChangePlayerPropertyByEffect(MetaItemEffect.ITEM_EFFECT_TYPE _type, float _value) {
		PlayerProperty property = VoManger.instance.playerVo.property;

		switch (_type) {
			case MetaItemEffect.ITEM_EFFECT_TYPE.RECOVER_BLOOD:
				Debug.Log("use item add blood : " + _value);
				property.AddBlood((int)_value);
				break;
			case MetaItemEffect.ITEM_EFFECT_TYPE.RECOVER_ENERGY:
				Debug.Log("use item add energy : " + _value);
				property.AddEnergy((int)_value);
				break;
			case MetaItemEffect.ITEM_EFFECT_TYPE.RECOVER_HUNGRY:
				Debug.Log("use item add hungry : " + _value);
				property.AddHungry((int)_value);
				break;
			default:
				Debug.LogWarning(
					"try to use an item with unknow effect type: " + _type
				);
				break;
		}
	}
	#region equipment property calcute
	/// <summary>
	/// 重新计算玩家装备相关的属性
	/// </summary>
	public static void RecalcuatePlayerBasicProperty() {
		// The constructor seeds each maximum from the player's base values, so each recalculation
		// starts from base and equipment bonuses don't pile up across calls.
		PropertyCalculateData data = new PropertyCalculateData();
        foreach (ItemVo itemVo in VoManger.instance.playerVo.equipmentList)
        {
            // Empty equipment slots hold null and are skipped.
            if (itemVo == null)
                continue;
            MetaItem metaItem = MetaItemConfig.instance.GetMetaItemByID(itemVo.metaID);
			if (metaItem.effect != null) {
				foreach (MetaItemEffect effect in metaItem.effect) {
					AddPropertyInfoByEffect(data, effect);
				}
			}
		}

		data.SetCalculateResulatBack();
    }

    /// <summary>
    /// Only the four EQUIP_ADD_MAX_ types count here, each truncated to int; RECOVER_ effects on
    /// equipment are ignored.
    /// </summary>
    private static void AddPropertyInfoByEffect(PropertyCalculateData _data, MetaItemEffect _effect) {
        switch (_effect.type) {
			case MetaItemEffect.ITEM_EFFECT_TYPE.EQUIP_ADD_MAX_BLOOD:
				_data.maxBlood += (int)_effect.value;
				break;
			case MetaItemEffect.ITEM_EFFECT_TYPE.EQUIP_ADD_MAX_HUNGRY:
				_data.maxHungry += (int)_effect.value;
				break;
			case MetaItemEffect.ITEM_EFFECT_TYPE.EQUIP_ADD_MAX_ENERGY:
				_data.maxEnergy += (int)_effect.value;
				break;
			case MetaItemEffect.ITEM_EFFECT_TYPE.EQUIP_ADD_MAX_WEIGHT:
				_data.maxWeight += (int)_effect.value;
				break;
		}
    }

	/// <summary>
	/// Scratch totals for one recalculation: the constructor reads base maxima,
	/// AddPropertyInfoByEffect adds to them, and SetCalculateResulatBack writes them to
	/// PlayerProperty.
	/// </summary>
	class PropertyCalculateData {

        //普通属性
        public int maxWeight;
		public int maxHungry;
		public int maxEnergy;
		public int maxBlood;

		//特殊属性
		public float energyCostPercent = 1; //行动消耗体力的百分比
		public float hungryCostPercent = 1; //每小时增加饥饿的百分比

		public float materialTypeCostPercent = 1; 
		public float equipSubTypeCostPercent = 1;
		public float weaponSubTypeCostPercent = 1;
		public float foodSubTypeCostPercent = 1;

		public PropertyCalculateData() {
			//setup basic data
			PlayerProperty property = VoManger.instance.playerVo.property;
			// The int casts drop any fractional part of a base value before bonuses are added.
			maxWeight = (int)property.baseMaxWeight;
			maxHungry = (int)property.baseMaxHungry;
			maxEnergy = (int)property.baseMaxEnergy;
			maxBlood = (int)property.baseMaxBlood;
        }

		public void SetCalculateResulatBack() {
			PlayerProperty property = VoManger.instance.playerVo.property;

			property.SetMaxBlood(maxBlood);
			property.SetMaxEnergy(maxEnergy);
			property.SetMaxHungry(maxHungry);
			property.SetMaxWeight(maxWeight);
        }

    }
	#endregion
}
