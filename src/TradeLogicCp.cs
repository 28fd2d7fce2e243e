/*
 * Applies trade-dialog clicks to the shared DTO. Each click moves one unit of an item between a
 * bag list and the matching in-trade list on the same side, then redraws those two lists and the
 * NPC talk. The trade button broadcasts the deal and rebuilds everything; show redraws all lists
 * and hide recycles their cells.
 */
using UnityEngine;

public class TradeLogicCp
{
    private Code.GUI.Dialogs.TradeNPC.TradeDialogDTO mDTO;

    public void Initialize(Code.GUI.Dialogs.TradeNPC.TradeDialogDTO _dto)
    {
        mDTO = _dto;
    }

    public void OnShow()
    {
        RefreshAllCp();
    }

    public void OnHide()
    {
        mDTO.playerBagItemListCp.CleanAllCellRender();
        mDTO.playerInTradeItemListCp.CleanAllCellRender();
        mDTO.npcBagItemListCp.CleanAllCellRender();
        mDTO.npcInTradeItemListCp.CleanAllCellRender();
    }

    /// <summary>
    /// The item leaves the NPC bag list first and is then added to the NPC in-trade list; the other
    /// three handlers do the same in their own direction.
    /// </summary>
    public void OnClickNPCBagItem(TradeItemData _data)
    {
        SubItemFromList(Code.GUI.Dialogs.TradeNPC.TradeNPCDialogConfig.TYPE.NPC_BAG_ITEM, _data, 1);
        AddItemToList(Code.GUI.Dialogs.TradeNPC.TradeNPCDialogConfig.TYPE.NPC_IN_TRADE_ITEM, _data, 1);
        // The talk component is refreshed after every move because the deal value and the button
        // state depend on both in-trade lists.
        mDTO.npcBagItemListCp.Refresh();
        mDTO.npcInTradeItemListCp.Refresh();
        mDTO.npcTalkCp.Refresh();
    }

    public void OnClickNPCInTradeItem(TradeItemData _data)
    {
        AddItemToList(Code.GUI.Dialogs.TradeNPC.TradeNPCDialogConfig.TYPE.NPC_BAG_ITEM, _data, 1);
        SubItemFromList(Code.GUI.Dialogs.TradeNPC.TradeNPCDialogConfig.TYPE.NPC_IN_TRADE_ITEM, _data, 1);
        mDTO.npcBagItemListCp.Refresh();
        mDTO.npcInTradeItemListCp.Refresh();
        mDTO.npcTalkCp.Refresh();
    }

    public void OnClickPlayerBagItem(TradeItemData _data)
    {
        SubItemFromList(Code.GUI.Dialogs.TradeNPC.TradeNPCDialogConfig.TYPE.PLAYER_BAG_ITEM, _data, 1);
        AddItemToList(Code.GUI.Dialogs.TradeNPC.TradeNPCDialogConfig.TYPE.PLAYER_IN_TRADE_ITEM, _data, 1);
        mDTO.playerBagItemListCp.Refresh();
        mDTO.playerInTradeItemListCp.Refresh();
        mDTO.npcTalkCp.Refresh();
    }

    public void OnClickPlayerInTradeItem(TradeItemData _data)
    {
        SubItemFromList(Code.GUI.Dialogs.TradeNPC.TradeNPCDialogConfig.TYPE.PLAYER_IN_TRADE_ITEM, _data, 1);
        AddItemToList(Code.GUI.Dialogs.TradeNPC.TradeNPCDialogConfig.TYPE.PLAYER_BAG_ITEM, _data, 1);
        mDTO.playerBagItemListCp.Refresh();
        mDTO.playerInTradeItemListCp.Refresh();
        mDTO.npcTalkCp.Refresh();
    }

    public void OnClickTradeBtn()
    {
        // The broadcast carries the DTO's own in-trade lists. The Refresh that follows clears
        // those same list objects and rebuilds the bags from the player bag and NPC stock as they
        // stand after the broadcast.
        CopyEngineFacade.NOTIFY.Broadcast("notify::ConfirmTradeWithNpc", mDTO.npcVo, mDTO.npcInTradeItemList, mDTO.playerInTradeItemList);
        mDTO.Refresh(mDTO.npcVo);
        RefreshAllCp();
    }

    private void RefreshAllCp()
    {
        mDTO.playerBagItemListCp.Refresh();
        mDTO.playerInTradeItemListCp.Refresh();
        mDTO.npcBagItemListCp.Refresh();
        mDTO.npcInTradeItemListCp.Refresh();
        mDTO.npcTalkCp.Refresh();
        mDTO.smallStuffCp.Refresh();
    }

    /// <summary>
    /// Items without durability merge into an existing entry with the same ID, so two adds give one
    /// entry with count 2. Durable items always get a new entry with the source durability and
    /// count 1.
    /// </summary>
    private void AddItemToList(Code.GUI.Dialogs.TradeNPC.TradeNPCDialogConfig.TYPE _listType, TradeItemData _source, int _addNum)
    {
        var tradeList = mDTO.GetTradeDataListByType(_listType);
        TradeItemData targetData = null;
        if (!_source.meta.isHaveDurability)
        {
            targetData = tradeList.Find(x => x.metaID == _source.metaID);
        }
        if (targetData == null)
        {
            targetData = TradeItemData.GetNewOne(_source.metaID);
            targetData.durability = _source.durability;
            tradeList.Add(targetData);
        }
        targetData.num += _addNum;
    }

    /// <summary>
    /// Takes one unit from the first entry that matches both ID and durability, and drops the entry
    /// when its count reaches zero; with no match the list is left unchanged.
    /// </summary>
    private void SubItemFromList(Code.GUI.Dialogs.TradeNPC.TradeNPCDialogConfig.TYPE _listType, TradeItemData _source, int _subNum)
    {
        var tradeList = mDTO.GetTradeDataListByType(_listType);
        for (int i = 0; i < tradeList.Count; i++)
        {
            TradeItemData item = tradeList[i];
            if (item.metaID == _source.metaID && item.durability == _source.durability)
            {
                item.num--;
                if (item.num <= 0)
                {
                    tradeList.Remove(item);
                }
                break;
            }
        }
    }
}
