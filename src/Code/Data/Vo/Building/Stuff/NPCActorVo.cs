/*
 * An ActorVo for an NPC, holding its config metaID, attack flag, relationship value and trade
 * list. InitNpcTradeList rebuilds the list from the MetaNpcConfig data for npcMetaID, so npcMetaID
 * must be set first. SubItemVo lowers the first entry with a matching metaID, removes it at zero
 * or below, and then stops.
 */
using System.Collections.Generic;
using Code.Data.Meta.Json.NpcConfig;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Code.Data.Vo.Building.Stuff
{
    public class NPCActorVo : ActorVo
	{
		public string npcMetaID;
		//refer MetaNpcInfo.isKill
		public bool isAttackPlayer;
		public ObscuredInt relationship; 
		public List<ItemVo> tradeItemList;

		public NPCActorVo ()
		{
		}

		public void InitNpcTradeList()
		{
			tradeItemList = new List<ItemVo> ();
			MetaNpcInfo info = MetaNpcConfig.instance.GetNpcInfo (npcMetaID);
			foreach (var tradeItemInfo in info.tradeItemList) 
			{
				ItemVo item = ItemVo.GetNewOne (tradeItemInfo.metaID);
				item.num = tradeItemInfo.num;
				tradeItemList.Add (item);
			}
		}

		public void SubItemVo (string _metaID, int _num)
		{
			for (int index = 0; index < tradeItemList.Count; index++) 
			{
				ItemVo item = tradeItemList [index];
				if(item.metaID == _metaID )
				{
					item.num -= _num;
					if(item.num <= 0)
					{
						tradeItemList.Remove (item);
					}
					return;
				}
			}
		}
	}
}
