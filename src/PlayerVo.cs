/*
 * Player record holding bag contents, equipped and selected slots, active buffs and the
 * PlayerProperty stats. Bag methods add to or subtract from item stacks, remove emptied entries
 * and clear any slot that still points at them, posting notifications for bag, slot and weapon
 * changes. Buff methods add, remove and expire buffs against the game clock in VoManger and post a
 * buff change notification.
 */
using System;
using System.Collections.Generic;
using Code.Data.Vo.Player.Buff;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[Serializable]
public class PlayerVo
{
    /// <summary>
    /// Slot arrays have fixed sizes of three equipment, three weapon and four usable item slots;
    /// empty slots hold null.
    /// </summary>
    public PlayerVo()
    {
        bagList = new List<ItemVo>();
        property = new PlayerProperty();
        buffVoList = new List<BuffVo>();
        equipmentList = new ItemVo[3];
        weaponList = new ItemVo[3];
        useableItemList = new ItemVo[4];
    }

    #region bag list

    public List<ItemVo> bagList;

    public void AddBuffVo(BuffVo _vo)
    {
        buffVoList.Add(_vo);

        CopyEngineFacade.NOTIFY.LaterBroadcast("notify::BuffVoChange");
    }

    public void RemoveBuffVo(string _buffID)
    {
        // Walks backwards so each removal doesn't shift entries still to be visited; every buff
        // with the ID goes, and the notification is sent even if none matched.
        for (int i = buffVoList.Count - 1; i >= 0 ; i--)
        {
            BuffVo tempVo = buffVoList[i];
            if (tempVo.buffID == _buffID )
            {
                buffVoList.Remove(tempVo);
            }
        }

        CopyEngineFacade.NOTIFY.LaterBroadcast("notify::BuffVoChange");
    }

    /// <summary>
    /// Returns the first buff with the ID, or null when there is none.
    /// </summary>
    public BuffVo GetBuffVoByID(string _buffID)
    {
        return buffVoList.Find((x) =>
        {
            return x.buffID == _buffID;
        });
    }

    public bool HasBuff(string _buffID)
    {
        return GetBuffVoByID(_buffID) != null;
    }

    /// <summary>
    /// A duration of zero or less marks a buff with no end, which is kept. Others are removed once
    /// the clock reaches finishTime: with finishTime 3600, second 3599 keeps it and 3600 removes
    /// it. Each removal posts its own notification.
    /// </summary>
    public void RecalcuateBuffOnTimeChange()
    {
        var second = VoManger.instance.gameVo.date.secondFromStart;
        for (int i = buffVoList.Count - 1; i >= 0 ; i--)
        {
            BuffVo tempVo = buffVoList[i];
            if (tempVo.durationTime <= 0)
            {
                continue;
            }

            if (second - tempVo.finishTime < 0)
            {
                continue;
            }

            buffVoList.Remove(tempVo);
            CopyEngineFacade.NOTIFY.LaterBroadcast("notify::BuffVoChange");
        }
    }

    /// <summary>
    /// Matches on meta ID alone, so with several entries of the same item it returns the first,
    /// whatever its durability.
    /// </summary>
    public ItemVo GetBagNoDurabilityItemVoByMetaID(string _metaID)
    {
        return bagList.Find((x) =>
        {
            return x.metaID == _metaID;
        });
    }

    public ItemVo GetBagDurabilityItemVo(string _metaID, int _durability)
    {
        return bagList.Find((x) =>
        {
            return x.metaID == _metaID && x.durability == _durability ;
        });
    }

    /// <summary>
    /// Counts only the first matching entry's num, and gives 0 when the item is absent.
    /// </summary>
    public int GetBagNoDurabilityItemNumByMetaID(string _metaID)
    {
        ItemVo itemVo = GetBagNoDurabilityItemVoByMetaID(_metaID);
        return itemVo == null ? 0 : (int)itemVo.num;
    }

    /// <summary>
    /// Sums weight times count over every entry: 3 of weight 2 plus 1 of weight 5 gives 11.
    /// </summary>
    public int GetBagItemTotalWeight()
    {
        int total = 0;
        bagList.ForEach(item =>
        {
            var meta = MetaItemConfig.instance.GetMetaItemByID(item.metaID);
            total += meta.weight * item.num;
        });
        return total;
    }

    /// <summary>
    /// When durability runs out, one unit of the stack is consumed through SubItemVoNumInBag, which
    /// may drop the entry.
    /// </summary>
    public void SubItemDurability(ItemVo _vo)
    {
        _vo.durability--;

        if (_vo.durability <= 0)
        {
            SubItemVoNumInBag(_vo, 1);
        }
    }

    /// <summary>
    /// Only an exact zero removes the entry and clears its references; a negative result is logged
    /// and the entry stays in the bag.
    /// </summary>
    public void SubItemVoNumInBag(ItemVo _vo, int _subNum)
    {
        _vo.num = _vo.num - Mathf.Abs(_subNum);

        if (_vo.num < 0)
        {
            Debug.LogFormat("Item ID: {0} not enough, sub num is {1} result is {2}",_vo.metaID , _subNum, _vo.num );
        }

        if (_vo.num == 0)
        {
            if (!bagList.Remove(_vo))
            {
                Debug.LogError("the item try to sub num is not in bag ID: " + _vo.metaID);
            }

            if (_vo.isWear)
            {
                
                // Deselects the weapon first if the emptied item is the selected one, so
                // selectWeaponIndex no longer points at it.
                if (selectWeaponIndex >= 0)
                {
                    var vo = weaponList[selectWeaponIndex];
                    if (vo != null && vo == _vo)
                    {
                        selectWeaponIndex = -1;
                        CopyEngineFacade.NOTIFY.LaterBroadcast("notify::UseWeaponChange");
                    }
                }


                // The || stops at the first array that held the item, and each array clears only
                // its first matching slot.
                if (RemoveReferenceFromArray(_vo, ref weaponList) ||
                    RemoveReferenceFromArray(_vo, ref useableItemList) ||
                    RemoveReferenceFromArray(_vo, ref equipmentList))
                {
                    CopyEngineFacade.NOTIFY.LaterBroadcast("notify::PlayerVoReferenceListChange");
                }
            }
        }

        CopyEngineFacade.NOTIFY.LaterBroadcast("notify::playerVoBagListChange");
    }

    public void AddItemVoNumInBag(string _metaID, int _num, int _durability)
    {
        MetaItem metaInfo = MetaItemConfig.instance.GetMetaItemByID(_metaID);

        ItemVo ExistVo = null;
        // Food, material and throwable items stack onto an existing entry with the same meta ID;
        // other types always get a new entry with the given durability.
        if (metaInfo.type == MetaItem.ITEM_TYPE.FOOD || metaInfo.type == MetaItem.ITEM_TYPE.MATERIAL || metaInfo.type == MetaItem.ITEM_TYPE.THROWABLE)
        {
            ExistVo = GetBagNoDurabilityItemVoByMetaID(_metaID);
        }

        if (ExistVo == null)
        {
            ExistVo = ItemVo.GetNewOne(_metaID);
            ExistVo.durability = _durability;
            bagList.Add(ExistVo);
        }

        // When stacking, _durability is ignored: 2 in the bag plus 3 gives one entry of 5.
        ExistVo.num = ExistVo.num + _num;

        if (ExistVo.isWear)
        {
            CopyEngineFacade.NOTIFY.LaterBroadcast("notify::PlayerVoReferenceListChange");
        }

        CopyEngineFacade.NOTIFY.LaterBroadcast("notify::playerVoBagListChange");
    }

    /// <summary>
    /// Clears the first slot holding this exact object and reports whether one was found.
    /// </summary>
    private bool RemoveReferenceFromArray(ItemVo _vo, ref ItemVo[] _array)
    {
        for (int i = 0; i < _array.Length; i++)
        {
            if (_array[i] == _vo)
            {
                _array[i] = null;
                return true;
            }
        }
        return false;
    }

    #endregion

    //当前使用的武器 index
    public int selectWeaponIndex = -1;

    #region equipment

    /// <summary>
    /// Slots are compared by reference with bag entries, and SubItemVoNumInBag nulls a slot when
    /// its entry is emptied.
    /// </summary>
    public ItemVo[] equipmentList;
    public ItemVo[] useableItemList;

    #endregion

    #region weapon

    public ItemVo[] weaponList;

    #endregion

    #region buff

    /// <summary>
    /// AddBuffVo doesn't check for an existing ID, so IDs may repeat; lookups take the first match,
    /// while RemoveBuffVo takes them all.
    /// </summary>
    public List<BuffVo> buffVoList;

    #endregion

    /// <summary>
    /// Created in the constructor; its energy methods reach back to this record through VoManger to
    /// update the no-energy buff.
    /// </summary>
    public PlayerProperty property;
}
