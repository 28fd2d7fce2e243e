/*
 * An item stack holding its metaID, count, durability, sort order and worn flag, with its MetaItem
 * config looked up lazily on first access to meta. Setting isWear to a new value broadcasts
 * notify::PlayerVoReferenceListChange; setting the same value does nothing. GetNewOne builds a
 * zero-count item with the configured durability and a sort index taken from a static counter.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class ItemVo
{


    //不是第一次使用不能direcly kill.而且也无法读表
    public string metaID = string.Empty;
    //不可能为负数
    public ObscuredInt num;
    public int durability;
    public int sortIndex;
    public bool mIsWear;
    public bool isWear
    {
        get
        {
            return mIsWear;
        }
        set
        {
            if (mIsWear == value)
            {
                //可能为 ini 的状态，不做提示，所以不一定每次都会 callBack
                return;
            }
            mIsWear = value;
            CopyEngineFacade.NOTIFY.LaterBroadcast("notify::PlayerVoReferenceListChange");
        }
    }
    

    MetaItem mMeta = null;
    public MetaItem meta
    {
        get
        {
            if (mMeta == null)
            {
                // The result is cached once it is non-null; a null lookup is retried on the next
                // access.
                mMeta = MetaItemConfig.instance.GetMetaItemByID(metaID);
            }
            return mMeta;
        }
        private set
        {
            mMeta = value;
        }
    }
    //weapon 和 clothes 有一套 volist，只有在 itemList 的时候才有用
    static int SORT_INDEX = 0;
    public static ItemVo GetNewOne(string _metaID)
    {
        ItemVo newOne = new ItemVo();
        newOne.metaID = _metaID;
        //refresh it , but may no use
        newOne.meta = MetaItemConfig.instance.GetMetaItemByID(_metaID);
        newOne.num = 0;
        newOne.durability = newOne.meta.durability;
        newOne.isWear = false;
        // Each call takes the next counter value, so items created later get larger sortIndex
        // values. The counter is static and shared by all items.
        newOne.sortIndex = SORT_INDEX;
        SORT_INDEX++;
        return newOne;
    }
}
