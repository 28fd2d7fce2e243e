/*
 * Editable copy of an item used inside the trade dialog, with a lazily cached config lookup and a
 * creation counter for ordering.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class TradeItemData
{
    public Code.GUI.Dialogs.TradeNPC.TradeNPCDialogConfig.TYPE type;
    public string metaID;
    public ObscuredInt num;
    public int sortIndex;
    public int durability;

    private MetaItem mMeta;
    public MetaItem meta
    {
        get
        {
            return (mMeta) ?? (mMeta = MetaItemConfig.instance.GetMetaItemByID(metaID));
        }
    }

    /// <summary>
    /// Shared by every instance and only ever increased here, so a copy made later always gets a
    /// higher sortIndex, which TradeListCp uses as its last sort key.
    /// </summary>
    private static int SORT_INDEX = 0;
    public static TradeItemData GetNewOne(string _metaID)
    {
        TradeItemData itemData = new TradeItemData();
        itemData.metaID = _metaID;
        itemData.num = 0;
        itemData.durability = itemData.meta.durability;
        itemData.sortIndex = SORT_INDEX;
        SORT_INDEX++;
        return itemData;
    }

    public static TradeItemData CloneFromItemVo(ItemVo _vo)
    {
        TradeItemData newData = GetNewOne(_vo.metaID);
        newData.durability = _vo.durability;
        newData.num = _vo.num;
        return newData;
    }
}
