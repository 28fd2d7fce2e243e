/*
 * One item effect: a type and a float amount; PlayerVoHanlder applies RECOVER_ types on use and
 * EQUIP_ADD_MAX_ types when recalculating equipment maxima.
 */
using UnityEngine;

[System.Serializable]
public class MetaItemEffect {

    public enum ITEM_EFFECT_TYPE {
		NONE = -1, RECOVER_BLOOD = 1, RECOVER_HUNGRY = 2, RECOVER_ENERGY = 3, EQUIP_ADD_MAX_BLOOD = 4,
        EQUIP_ADD_MAX_HUNGRY = 5, EQUIP_ADD_MAX_ENERGY = 6, EQUIP_ADD_MAX_WEIGHT = 7,
    }

    public ITEM_EFFECT_TYPE type;
    public float value;
}
