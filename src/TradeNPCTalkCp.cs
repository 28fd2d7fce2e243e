/*
 * Sets the NPC's reply and the trade button from the two in-trade lists. It sums each side's trade
 * value, picks a localized line from how the player's offer compares, and enables the button only
 * when the offer covers the NPC side and something is on the table.
 */
using System.Linq;
using UnityEngine;

public class TradeNPCTalkCp
{
    private Code.GUI.Dialogs.TradeNPC.TradeDialogDTO mDTO;

    private int mNpcTradeValue;
    private int mPlayerTradeValue;
    private bool isCanMakeDeal;

    public void Initialize(Code.GUI.Dialogs.TradeNPC.TradeDialogDTO _dto)
    {
        mDTO = _dto;
    }

    public void Refresh()
    {
        RefreshNPCIcon();
        CalculateTradeValue();
        DoRefreshNpcTalkMsg();
    }

    private void RefreshNPCIcon()
    {
        mDTO.dialog.npcIcon.sprite = CopyEngineFacade.RES.GetRes<Sprite>("Img/Npc/HeadIcon_" + mDTO.npcVo.npcMetaID);
        mDTO.dialog.npcIcon.SetNativeSize();
    }

    private void CalculateTradeValue()
    {
        // The NPC side is config value times count. On the player side, durable items are valued
        // per entry by remaining durability, rounded up: value 50 at 3 of 7 gives ceil(21.43) =
        // 22. Durable entries hold one unit each, as AddItemToList creates them.
        mNpcTradeValue = mDTO.npcInTradeItemList.Sum(data => data.meta.tradeValue * data.num);
        mPlayerTradeValue = mDTO.playerInTradeItemList.Sum(data =>
        {
            if (!data.meta.isHaveDurability)
            {
                return data.meta.tradeValue * data.num;
            }
            else
            {
                float durabilityRate = data.durability / (float)data.meta.durability;
                return Mathf.CeilToInt(data.meta.tradeValue * durabilityRate);
            }
        });
    }


    private void DoRefreshNpcTalkMsg()
    {
        isCanMakeDeal = false;

        string npcTalk;
        // An empty table gives the NPC's own default line and leaves the button off.
        if (mNpcTradeValue == 0 && mPlayerTradeValue == 0)
        {
            npcTalk = CopyEngineFacade.I18N.GetText(mDTO.npcVo.npcMetaID + "_TradeDefault");
        }
        else if (mPlayerTradeValue < mNpcTradeValue)
        {
            npcTalk = CopyEngineFacade.I18N.GetText("Dialog_TradeNPC_08");
        }
        else
        {
            isCanMakeDeal = true;
            // Overpay as a percentage of the NPC side; an empty NPC side counts as overpaid without
            // limit. Player 110 against NPC 100 gives 10, which still counts as a fair deal.
            int percent = mNpcTradeValue == 0 ? int.MaxValue : Mathf.FloorToInt((mPlayerTradeValue - mNpcTradeValue) * 100f / mNpcTradeValue);
            // Player 120 against NPC 100 gives 20 and so the other line; both lines allow the
            // deal.
            if (percent <= 10)
            {
                npcTalk = CopyEngineFacade.I18N.GetText("Dialog_TradeNPC_09");
            }
            else
            {
                npcTalk = CopyEngineFacade.I18N.GetText("Dialog_TradeNPC_10");
            }
        }

        mDTO.dialog.npcTalkTF.text = npcTalk;
        mDTO.dialog.tradeBtn.interactable = isCanMakeDeal;
        mDTO.dialog.tradeBg.sprite = isCanMakeDeal ? mDTO.dialog.canTradeBg : mDTO.dialog.canNotTradeBg;
    }
}
