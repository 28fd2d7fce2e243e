/*
 * JSON row types for NPC lists: a favorite item with its extra amount, and a trade item with count
 * and required relationship.
 */
using UnityEngine;

namespace Code.Data.Meta.Json.NpcConfig
{
    [System.Serializable]
    public class MetaFavoriteItemInfo {
        public string metaID;
        public int extraAddNum;
    }

    [System.Serializable]
    public class MetaNpcTradeItemInfo {
        public string metaID;
        public int num;
        public int relationship;
    }
}
