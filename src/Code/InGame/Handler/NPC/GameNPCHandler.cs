/*
 * Listens for NPC events: it counts NPC deaths, marks an NPC as hostile once the player confirms
 * an attack, and settles a confirmed trade. A trade scores both sides by tradeValue and raises the
 * NPC's relationship by the amount the player's side is worth over the NPC's. It then takes the
 * offered items from the player and from the NPC, and puts the NPC's items in the player's bag.
 * RegisterEvent must run for any of this to be reached.
 */
using System.Collections.Generic;
using System.Linq;
using Code.Data.Vo.Building.Stuff;
using UnityEngine;

namespace Code.InGame.Handler.NPC
{
    public class GameNPCHandler : CEMediatorBasic
    {
        public GameNPCHandler()
        {
        }

        public override void RegisterEvent()
        {
            CopyEngineFacade.NOTIFY.AddListener("notify::OnNpcDead", this.OnNpcDead);
            CopyEngineFacade.NOTIFY.AddListener<NPCActorVo>("notify::ConfirmToAttackNPC", this.OnReceiveConfirmAttackNPC);
            CopyEngineFacade.NOTIFY.AddListener<NPCActorVo, List<TradeItemData>, List<TradeItemData>>("notify::ConfirmTradeWithNpc", this.OnConfirmTradeWithNPC);
        }

        private void OnNpcDead()
        {
            VoManger.instance.gameVo.npcDeadNum++;
        }

        private void OnReceiveConfirmAttackNPC(NPCActorVo _vo)
        {
            _vo.isAttackPlayer = true;
            // Tells other listeners that this NPC vo changed, so they can pick up the new hostile
            // flag.
            CopyEngineFacade.NOTIFY.Broadcast("notfy::OnNpcActorVoChange");
        }

        private void OnConfirmTradeWithNPC(NPCActorVo _npcVo, List<TradeItemData> _npcDataList, List<TradeItemData> _playerDataList)
        {
            //经过计算之后的玩家和NPC商品信任度值
            var npcInTrust = _npcDataList.Sum((data)=>data.meta.tradeValue*data.num);

            // Example: if the player side sums to 20 and the NPC side to 15, relationship rises by
            // 5; if the NPC side is worth more, Max clamps the rise to 0, so trust never drops
            // here.
            var playerInTrust = _playerDataList.Sum((data) =>
            {
                // Items without durability count as tradeValue times num; items with durability
                // count by their remaining fraction instead.
                if (!data.meta.isHaveDurability)
                {
                    return data.meta.tradeValue * data.num;
                }
                // Multiplying by 1.0f makes this a float division; e.g. durability 30 of 60 with
                // tradeValue 10 gives CeilToInt(10 * 0.5) = 5.
                var leftPrecent = data.durability * 1.0f / data.meta.durability;
                return Mathf.CeilToInt(data.meta.tradeValue*leftPrecent);
            });

            //计算玩家是受益者，还是吃哑巴亏的人，为我们自己服务的宗旨
            var changeTrust = Mathf.Max(0, playerInTrust - npcInTrust);

            //提升信任度
            _npcVo.relationship += changeTrust;

            //扣除玩家数据
            _playerDataList.ForEach((pTradeItem)=>
            {
                // Items with durability are removed by their durability value, not by a count.
                if (!pTradeItem.meta.isHaveDurability)
                {
                    PlayerVoHanlder.SubNoDurabilityItem(pTradeItem.metaID, pTradeItem.num);
                }
                else
                {
                    PlayerVoHanlder.SubDurabilityItem(pTradeItem.metaID, pTradeItem.durability);
                }
            });

            //扣除NPC数据
            _npcDataList.ForEach((nTradeItem)=>
            {
                _npcVo.SubItemVo(nTradeItem.metaID, nTradeItem.num);
            });

            //交换给玩家
            _npcDataList.ForEach((nTradeItem) =>
            {
                // Each item the NPC gives reaches the player's bag with its own count and
                // durability.
                VoManger.instance.playerVo.AddItemVoNumInBag(nTradeItem.metaID, nTradeItem.num, nTradeItem.durability);
            });


        }

    }
}
