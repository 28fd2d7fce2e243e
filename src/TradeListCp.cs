/*
 * Draws one of the four trade lists. Each refresh returns the current cells to the pool, builds
 * new cells from the DTO list of its kind and orders them in the layout. Initialize must run
 * before Refresh or CleanAllCellRender, because it creates the cell list.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class TradeListCp
{
    private Transform mListRootTrans;
    private Code.GUI.Dialogs.TradeNPC.TradeNPCDialogConfig.TYPE mListType;
    private Code.GUI.Dialogs.TradeNPC.TradeDialogDTO mDTO;
    private List<TradeItemCellRender> mAllCellRenderList;

    public void Initialize(Code.GUI.Dialogs.TradeNPC.TradeNPCDialogConfig.TYPE _type, Transform _listRootTrans, Code.GUI.Dialogs.TradeNPC.TradeDialogDTO _dto)
    {
        mListType = _type;
        mListRootTrans = _listRootTrans;
        mDTO = _dto;
        mAllCellRenderList = new List<TradeItemCellRender>();
    }

    public void Refresh()
    {
        // Cells are rebuilt from scratch every time, so after each refresh the cells mirror the
        // list exactly.
        List<TradeItemData> list = mDTO.GetTradeDataListByType(mListType);
        CleanAllCellRender();
        list.ForEach(DoPushCellRenderByData);
        SortList();
    }

    public void CleanAllCellRender()
    {
        mAllCellRenderList.ForEach((x) => { GeneralUtils.CERecylseToPool(x.gameObject, true); });
        mAllCellRenderList.Clear();
    }

    private void DoPushCellRenderByData(TradeItemData _data)
    {
        bool isCanTrade = true;
        // Only NPC bag items can be locked, and only when the relationship they need is higher
        // than the NPC's current value: needing 15 with 10 locks the item, needing 10 with 10 does
        // not.
        if (mListType == Code.GUI.Dialogs.TradeNPC.TradeNPCDialogConfig.TYPE.NPC_BAG_ITEM)
        {
            int needFriendValue = mDTO.npcMeta.GetNeedRelationship(_data.metaID);
            if (needFriendValue > (int)mDTO.npcVo.relationship)
            {
                isCanTrade = false;
            }
            else
            {
                isCanTrade = true;
            }
        }

        MetaItem meta = MetaItemConfig.instance.GetMetaItemByID(_data.metaID);
        ObscuredInt allNum = _data.num;
        // Splits the count into stack-sized cells, each with its own fresh copy: 25 units with a
        // stack of 10 give cells of 10, 10 and 5. A click passes that copy, so the logic matches
        // entries by ID and durability, not by identity.
        while (allNum > 0)
        {
            int onceNum = Mathf.Min(allNum, meta.stack);
            TradeItemData data = TradeItemData.GetNewOne(_data.metaID);
            data.num = onceNum;
            data.durability = _data.durability;

            GameObject cell = GeneralUtils.CECloneFromPool(mDTO.dialog.CellRenderPrefab, Vector3.zero);
            cell.transform.SetParent(mListRootTrans);
            TradeItemCellRender cellRender = cell.GetComponent<TradeItemCellRender>();
            cellRender.Refresh(data, isCanTrade, mDTO.logicCp, mListType);
            mAllCellRenderList.Add(cellRender);

            allNum -= onceNum;
        }
    }

    private void SortList()
    {
        // Order: tradeable cells first, then higher config sortOrder, then higher sortIndex, so
        // among equal items the copy made later comes first.
        mAllCellRenderList.Sort(
            (x, y) =>
            {
                if (x.isCanTrade != y.isCanTrade)
                {
                    return x.isCanTrade ? -1 : 1;
                }

                if (x.data.meta.sortOrder != y.data.meta.sortOrder)
                {
                    return x.data.meta.sortOrder > y.data.meta.sortOrder ? -1 : 1;
                }

                if (x.data.sortIndex != y.data.sortIndex)
                {
                    return x.data.sortIndex > y.data.sortIndex ? -1 : 1;
                }

                return 0;
            });
        // Setting the sibling indices in sorted order makes the layout show that order.
        for (int i = 0; i < mAllCellRenderList.Count; i++)
        {
            mAllCellRenderList[i].transform.SetSiblingIndex(i);
        }
    }
}
