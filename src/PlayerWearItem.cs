/*
 * Wear slot widget: every frame it reads the item in its slot, picking the player's equipment,
 * useable or weapon array by weraType and indexing it with index, and redraws the icon and a
 * durability cover. The mediator and the wear panel read weraType, index and GetItemVo to learn
 * which slot was clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerWearItem : MonoBehaviour
{
    public MetaItem.ITEM_WEAR_TYPE weraType;

    private ItemIcon mIcon;

    /// <summary>
    /// Index into the array chosen by weraType; for equipment the mediator uses 0 hat, 1 shirt, 2
    /// bag.
    /// </summary>
    public int index;
    public Image durableCover;

    #region ILifeCycle
    private void Start()
    {
        mIcon = GetComponent<ItemIcon>();
    }

    private void Update()
    {
        // Polled every frame instead of listening for notifications, so any change to the player
        // arrays shows up on the next frame.
        RefreshDisplay();
    }
    #endregion

    private void RefreshDisplay()
    {
        var vo = GetItemVo();
        RefreshIcon(vo);
        RefreshDurable(vo);
    }

    private void RefreshIcon(ItemVo _vo)
    {
        // An empty slot passes a null metaID to the icon helpers.
        var metaID = (_vo == null) ? null : _vo.metaID;
        switch (weraType)
        {
            case MetaItem.ITEM_WEAR_TYPE.EQUIPMENT_HAT:
            case MetaItem.ITEM_WEAR_TYPE.EQUIPMENT_SHIRT:
            case MetaItem.ITEM_WEAR_TYPE.EQUIPMENT_BAG:
                ItemIcon.DisplayAsEquipmentIcon(mIcon, metaID);
                break;
            case MetaItem.ITEM_WEAR_TYPE.WEAPON:
                ItemIcon.DisplayAsWeaponIcon(mIcon, metaID);
                break;
            case MetaItem.ITEM_WEAR_TYPE.USEABLE:
                // Useable icons receive the whole item instead of just its metaID.
                ItemIcon.DisplayAsUseableIcon(mIcon, _vo);
                break;
        }
    }

    private void RefreshDurable(ItemVo _vo)
    {
        if(durableCover != null)
        {
            if(_vo != null)
            {
                var meta = MetaItemConfig.instance.GetMetaItemByID(_vo.metaID);
                if (meta.type == MetaItem.ITEM_TYPE.WEAPON)
                {
                    durableCover.gameObject.SetActive(true);
                    // The cover grows as durability falls, e.g. 30 of 100 left gives a fill of
                    // 0.7.
                    durableCover.fillAmount = 1 - (float)_vo.durability / meta.durability;
                }
                else
                {
                    durableCover.gameObject.SetActive(false);
                }
            }
            else
            {
                durableCover.gameObject.SetActive(false);
            }
        }
    }

    public ItemVo GetItemVo()
    {
        switch (weraType)
        {
            case MetaItem.ITEM_WEAR_TYPE.EQUIPMENT_HAT:
            case MetaItem.ITEM_WEAR_TYPE.EQUIPMENT_SHIRT:
            case MetaItem.ITEM_WEAR_TYPE.EQUIPMENT_BAG:
                return VoManger.instance.playerVo.equipmentList[index];
            case MetaItem.ITEM_WEAR_TYPE.USEABLE:
                return VoManger.instance.playerVo.useableItemList[index];
            case MetaItem.ITEM_WEAR_TYPE.WEAPON:
                return VoManger.instance.playerVo.weaponList[index];
        }
        // Other wear types have no slot.
        return null;
    }
}
