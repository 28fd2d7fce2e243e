/*
 * One NPC's trade and favorite item lists; both lookups scan their array linearly and return the
 * first entry whose metaID matches.
 */
using UnityEngine;

namespace Code.Data.Meta.Json.NpcConfig {
    [System.Serializable]
    public class MetaNpcInfo
    {
        public string npcMetaID;
        public MetaNpcTradeItemInfo[] tradeItemList;
        public MetaFavoriteItemInfo[] favoriteItemList;

        public int GetNeedRelationship(string _metaID) {
            foreach(MetaNpcTradeItemInfo info in this.tradeItemList) {
                if (info.metaID == _metaID)
                    return info.relationship;
            }
            // An item this NPC doesn't trade is logged as an error and gives 0, while a missing
            // favorite in GetNPCExtraRelationshipAddNum silently gives 0 extra.
            Debug.LogError(npcMetaID + " not sell item : " + _metaID + " but call for find relationship value");
            return 0;
        }

        public int GetNPCExtraRelationshipAddNum(string _metaID) {
            foreach(MetaFavoriteItemInfo info in this.favoriteItemList) {
                if (info.metaID == _metaID) {
                    return info.extraAddNum;
                }
            }
            return 0;
        }
    }
}
