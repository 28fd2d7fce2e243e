/*
 * Shared state for the NPC trade dialog: it holds the NPC, its config, the dialog, every trade
 * component and the four item lists they read and edit. Refresh rebuilds the lists for one NPC.
 * Components reach a list through GetTradeDataListByType, which returns the live list rather than
 * a copy, so each component sees the others' edits when it next refreshes.
 */
using Code.Data.Meta.Json.NpcConfig;
using Code.Data.Vo.Building.Stuff;
using System.Collections.Generic;

namespace Code.GUI.Dialogs.TradeNPC
{
    public class TradeDialogDTO
    {
        public NPCActorVo npcVo;
        public MetaNpcInfo npcMeta;
        public TradeNPCDialog dialog;

        /// <summary>
        /// Bag lists hold the items still on each side; in-trade lists hold the items moved onto
        /// the table. The logic component moves counts between them one unit at a time.
        /// </summary>
        public List<TradeItemData> npcBagItemList;
        public List<TradeItemData> npcInTradeItemList;
        public List<TradeItemData> playerBagItemList;
        public List<TradeItemData> playerInTradeItemList;

        public TradeListCp npcBagItemListCp;
        public TradeListCp npcInTradeItemListCp;
        public TradeListCp playerBagItemListCp;
        public TradeListCp playerInTradeItemListCp;
        public TradeNPCTalkCp npcTalkCp;
        public TradeSmallStuffCp smallStuffCp;
        public TradeLogicCp logicCp;

        /// <summary>
        /// Lists are created once here and reused; Refresh only clears them, so the same list
        /// objects last for the dialog's lifetime.
        /// </summary>
        public TradeDialogDTO()
        {
            npcBagItemList = new List<TradeItemData>();
            npcInTradeItemList = new List<TradeItemData>();
            playerBagItemList = new List<TradeItemData>();
            playerInTradeItemList = new List<TradeItemData>();
        }

        public void Refresh(NPCActorVo _npcVo)
        {
            npcVo = _npcVo;
            npcMeta = MetaNpcConfig.instance.GetNpcInfo(npcVo.npcMetaID);

            // Clearing every list first leaves both in-trade lists empty after each refresh, and
            // opening for another NPC carries nothing over.
            npcInTradeItemList.Clear();
            npcBagItemList.Clear();
            playerInTradeItemList.Clear();
            playerBagItemList.Clear();

            // Lists hold copies, so edits here do not touch the bag or the NPC stock until the
            // trade event is handled. Worn items are not offered.
            VoManger.instance.playerVo.bagList.FindAll((bagVo) => !bagVo.isWear).ForEach((bagVo) =>
            {
                TradeItemData data = TradeItemData.CloneFromItemVo(bagVo);
                playerBagItemList.Add(data);
            });

            npcVo.tradeItemList.ForEach((npcItemVo) =>
            {
                TradeItemData data = TradeItemData.CloneFromItemVo(npcItemVo);
                npcBagItemList.Add(data);
            });
        }

        /// <summary>
        /// 交易面板共有 4 个列表
        /// 1. NPC 包裹列表
        /// 2. NPC 交易列表
        /// 3. 玩家包裹列表
        /// 4. 玩家交易列表
        /// </summary>
        public List<TradeItemData> GetTradeDataListByType(TradeNPCDialogConfig.TYPE _type)
        {
            switch (_type)
            {
                case TradeNPCDialogConfig.TYPE.NPC_BAG_ITEM:
                    return npcBagItemList;

                case TradeNPCDialogConfig.TYPE.NPC_IN_TRADE_ITEM:
                    return npcInTradeItemList;

                case TradeNPCDialogConfig.TYPE.PLAYER_BAG_ITEM:
                    return playerBagItemList;

                case TradeNPCDialogConfig.TYPE.PLAYER_IN_TRADE_ITEM:
                    return playerInTradeItemList;

                default:
                    throw new System.ArgumentOutOfRangeException("_type", _type, null);
            }
        }
    }
}
