/*
 * Keeps out-of-game currency counts (diamond, coins, box number) and a list of stacked items, one
 * entry per metaID. Every method that changes this state broadcasts notify::OutGameAppVoChange
 * through CopyEngineFacade.NOTIFY.LaterBroadcast so listeners can refresh. AddItemByVo turns the
 * two currency item IDs into counter changes and stacks every other item in outGameItemVoList.
 * AddItemNum and SubItemNum work only on the list, and SubItemNum drops an entry once its count
 * reaches zero or less.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AppVo
{
    //钻石
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt diamond;

    // 金币
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt coins;

    //宝箱数量
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt boxNum;

    //游戏外本地强引用列表
    public List<ItemVo> outGameItemVoList;

    public bool isNotBrandNew;

    public bool isAllowLogin;

    public AppVo()
    {
        isNotBrandNew = false;
        outGameItemVoList = new List<ItemVo>();
        diamond = 0;
        coins = 0;
        boxNum = 0;
    }

    public void SubCoins(int _subNum)
    {
        coins -= _subNum;
        CopyEngineFacade.NOTIFY.LaterBroadcast("notify::OutGameAppVoChange");
    }

    public void SubDiamond(int _subNum)
    {
        diamond -= _subNum;
        CopyEngineFacade.NOTIFY.LaterBroadcast("notify::OutGameAppVoChange");
    }

    public void AddItemByVo(ItemVo _vo)
    {
        // Item7001 and Item7002 never enter the list: their num goes straight into coins and
        // diamond.
        if (_vo.metaID == "Item7001")
        {
            coins += _vo.num;
        }
        else if (_vo.metaID == "Item7002")
        {
            diamond += _vo.num;
        }else
        {
            ItemVo oldOne = outGameItemVoList.Find(x => x.metaID == _vo.metaID);
            if (oldOne != null)
            {
                oldOne.num += _vo.num;
            }else
            {
                // The passed ItemVo instance itself is stored and becomes the stack for that
                // metaID. For example, adding num 3 and then num 2 of the same ID leaves one entry
                // with num 5.
                outGameItemVoList.Add(_vo);
            }
        }
        CopyEngineFacade.NOTIFY.LaterBroadcast("notify::OutGameAppVoChange");
    }

    public void AddItemNum(int _num,string _metaID)
    {
        ItemVo oldOne = outGameItemVoList.Find(x => x.metaID == _metaID);
        if (oldOne != null)
        {
            oldOne.num += _num;
        }
        else
        {
            ItemVo itemVo = new ItemVo();
            itemVo.metaID = _metaID;
            itemVo.num = _num;
            outGameItemVoList.Add(itemVo);
        }

        CopyEngineFacade.NOTIFY.LaterBroadcast("notify::OutGameAppVoChange");
    }

    public void SubItemNum(int _num, string _metaID)
    {
        // An unknown metaID changes nothing, but the change is still broadcast.
        ItemVo oldOne = outGameItemVoList.Find(x => x.metaID == _metaID);
        if (oldOne != null)
        {
            oldOne.num -= _num;
            if (oldOne.num <= 0)
            {
                outGameItemVoList.Remove(oldOne);
            }
        }
        CopyEngineFacade.NOTIFY.LaterBroadcast("notify::OutGameAppVoChange");
    }
}
