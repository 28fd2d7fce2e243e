/*
 * Holds the items in a chest, plus an isRemoved flag that BuildingVo.CalculateDiscoveredRate
 * counts as opened. Adding stacks onto an existing entry only for food, material and throwable
 * items; other types get a new entry on each add. Both add and sub broadcast nofiy::ChestVoChange.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ChestVo : BuildingStuffVoBasic
{
    public List<ItemVo> itemVoList = null;
    public bool isRemoved = false;

    public ChestVo()
    {
        itemVoList = new List<ItemVo>();
    }

    public void AddItemVoNumInChest(ItemVo _vo, int _addNum)
    {
        MetaItem meta = MetaItemConfig.instance.GetMetaItemByID(_vo.metaID);
        ItemVo findOne = null;
        // For example, adding the same weapon twice gives two entries, while adding the same food
        // twice grows one entry's num.
        if (meta.type == MetaItem.ITEM_TYPE.FOOD || meta.type == MetaItem.ITEM_TYPE.MATERIAL || meta.type == MetaItem.ITEM_TYPE.THROWABLE)
        {
            findOne = itemVoList.Find(item => item.metaID == _vo.metaID);
        }
        if (findOne == null)
        {
            // A new entry starts at num 0 from GetNewOne and copies the source item's durability;
            // _addNum is then applied below.
            findOne = ItemVo.GetNewOne(_vo.metaID);
            findOne.durability = _vo.durability;
            itemVoList.Add(findOne);
        }
        findOne.num += _addNum;

        CopyEngineFacade.NOTIFY.LaterBroadcast("nofiy::ChestVoChange");
    }

    public void SubItemVoNumInChest(ItemVo _vo, int _subNum)
    {
        // _vo must be the instance held in itemVoList. A count below zero is only logged, and the
        // entry is removed only when its count is exactly zero.
        _vo.num -= UnityEngine.Mathf.Abs(_subNum);
        if (_vo.num < 0)
        {
            UnityEngine.Debug.LogFormat("Item ID: {0} not enough, sub num is {1} result is {2}", _vo.metaID, _subNum, _vo.num);
        }
        if (_vo.num == 0)
        {
            if (!itemVoList.Remove(_vo))
            {
                UnityEngine.Debug.LogError("the item try to sub num is not in bag ID: " + _vo.metaID);
            }
        }
        CopyEngineFacade.NOTIFY.LaterBroadcast("nofiy::ChestVoChange");
    }
}
