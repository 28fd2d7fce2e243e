/// <summary>
/// 负责处理PlayerWearItem被点击后的逻辑
/// </summary>
public class BagDialogMediator : CEMediatorBasic
{
    public BagDialogMediator() { }


    /// <summary>
    /// Two entry points: a slot plus an item from the wear panel buttons, or just an item clicked
    /// in the bag dialog, where the slot is chosen here from the item's wear type.
    /// </summary>
    public override void RegisterEvent()
    {
        // PlayerWearableItemCellRender broadcasts this with the clicked slot and the chosen item;
        // the demount button sends a null item, which DoWearItem turns into an empty slot.
        CopyEngineFacade.NOTIFY.AddListener<PlayerWearItem, ItemVo>("notify::BagChangeWearItem", OnReceiveChangeWearItem);
        CopyEngineFacade.NOTIFY.AddListener<ItemVo>("notify::BagDialogClickItemCellRenderChangeWear", OnReceiveChangeWearItemByVo);
    }

    private void OnReceiveChangeWearItem(PlayerWearItem _target, ItemVo _vo)
    {
        // Hat, shirt and bag changes all write into equipmentList and recalculate the player's
        // basic properties; useable items skip the recalculation; weapon changes may reset the
        // selected weapon instead.
        switch(_target.weraType)
        {
            case MetaItem.ITEM_WEAR_TYPE.EQUIPMENT_HAT:
            {
                DoWearItem(ref VoManger.instance.playerVo.equipmentList, _target.index, _vo);
                PlayerVoHanlder.RecalcuatePlayerBasicProperty();
            }
                break;
            case MetaItem.ITEM_WEAR_TYPE.EQUIPMENT_SHIRT:
            {
                DoWearItem(ref VoManger.instance.playerVo.equipmentList, _target.index, _vo);
                PlayerVoHanlder.RecalcuatePlayerBasicProperty();
            }
            break;
            case MetaItem.ITEM_WEAR_TYPE.EQUIPMENT_BAG:
            {
                DoWearItem(ref VoManger.instance.playerVo.equipmentList, _target.index, _vo);
                PlayerVoHanlder.RecalcuatePlayerBasicProperty();
            }
            break;
            case MetaItem.ITEM_WEAR_TYPE.USEABLE:
            {
                DoWearItem(ref VoManger.instance.playerVo.useableItemList, _target.index, _vo);
            }
            break;
            case MetaItem.ITEM_WEAR_TYPE.WEAPON:
            {
                DoWearItem(ref VoManger.instance.playerVo.weaponList, _target.index, _vo);
                // Only has an effect when the changed slot is the currently selected weapon slot.
                TrySwitchWeaponAndNotify(_target.index);
            }
            break;
        }
    }

    private void OnReceiveChangeWearItemByVo(ItemVo _vo)
    {
        // Each case either takes the item off, if it is already worn, or puts it on in a slot
        // found here.
        switch (_vo.meta.wearType)
        {
            case MetaItem.ITEM_WEAR_TYPE.USEABLE:
            {
               DoFindFitIndexToSwitchWear(ref VoManger.instance.playerVo.useableItemList, _vo);
            }
            break;
            case MetaItem.ITEM_WEAR_TYPE.WEAPON:
            {
                // The returned index is the slot that changed, so the selected weapon can be
                // checked against it.
                var index = DoFindFitIndexToSwitchWear(ref VoManger.instance.playerVo.weaponList, _vo);
                TrySwitchWeaponAndNotify(index);
            }
            break;
            case MetaItem.ITEM_WEAR_TYPE.EQUIPMENT_HAT:
            {
                // Equipment slots are fixed positions in equipmentList: 0 hat, 1 shirt, 2 bag.
                DoSwithEquipmentWithIndex(0, _vo);
            }
            break;
            case MetaItem.ITEM_WEAR_TYPE.EQUIPMENT_SHIRT:
            {
                DoSwithEquipmentWithIndex(1, _vo);
            }
            break;
            case MetaItem.ITEM_WEAR_TYPE.EQUIPMENT_BAG:
            {
                DoSwithEquipmentWithIndex(2, _vo);
            }
            break;
        }
    }

    private void DoSwithEquipmentWithIndex(int _index, ItemVo _vo)
    {
        // 如果当前位置已经是穿戴中了，那么点击这个icon就是脱掉装备
        if(_vo.isWear)
        {
            _vo.isWear = false;
            // Only this slot is cleared; the item stays in the bag list, now marked unworn.
            VoManger.instance.playerVo.equipmentList[_index] = null;
        }else
        {
            DoWearItem(ref VoManger.instance.playerVo.equipmentList, _index, _vo);
        }
        // Runs on both paths, so taking off and putting on both update the player's stats.
        PlayerVoHanlder.RecalcuatePlayerBasicProperty();
    }

    private int DoFindFitIndexToSwitchWear(ref ItemVo[] _array, ItemVo _vo)
    {
        // Worn item: it is taken off, its slot is cleared and that slot's index is returned; if it
        // is in no slot, the last index is returned and nothing is cleared.
        if(_vo.isWear)
        {
            _vo.isWear = false;
            for (int i = 0; i < _array.Length; i++)
            {
                if (_array[i] == _vo)
                {
                    _array[i] = null;
                    return i;
                }    
            }
            return _array.Length - 1;
        }
        else
        {
            // Unworn item: it goes into the first empty slot, or replaces the last slot when all
            // are full, e.g. with two full weapon slots it lands in index 1 and the old weapon
            // there is unmarked.
            for (int i = 0; i < _array.Length; i++)
            {
                if (_array[i] == null)
                {
                    DoWearItem(ref _array, i, _vo);
                    return i;
                }                
            }

            DoWearItem(ref _array, _array.Length - 1, _vo);
            return _array.Length-1;
        }
    }

    private void DoWearItem(ref ItemVo[] _array, int _index, ItemVo _vo)
    {
        // The previous occupant is marked unworn, so the bag and the wear panel show it as free
        // again.
        var itemVo = _array[_index];
        if(itemVo!=null)
        {
            itemVo.isWear = false;
        }
        _array[_index] = _vo;
        // A null item just empties the slot; this is the demount path.
        if (_vo != null)
        {
            _vo.isWear = true;
        }
    }

    private void TrySwitchWeaponAndNotify(int _index)
    {
        // Example: with selectWeaponIndex 1, a change to slot 1 that leaves it empty sets the
        // index to -1, and listeners are told later about the weapon change; a change to slot 0
        // does nothing here.
        if(VoManger.instance.playerVo.selectWeaponIndex == _index)
        {
            if(VoManger.instance.playerVo.weaponList[_index] == null)
            {
                VoManger.instance.playerVo.selectWeaponIndex = -1;
            }
            CopyEngineFacade.NOTIFY.LaterBroadcast("notify::UseWeaponChange");
        }
    }
}
