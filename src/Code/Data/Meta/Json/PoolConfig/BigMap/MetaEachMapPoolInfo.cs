/*
 * JsonUtility root wrapping an array of map layouts, loaded by MetaMapPoolConfig for its born and
 * normal pools.
 */
using UnityEngine;

namespace Code.Data.Meta.Json.PoolConfig.BigMap
{
    /// <summary>
    /// 地图模板pool
    /// </summary>
    public class MetaEachMapPoolInfo
    {
        public MetaEachMapInfo[] allMapInfoList;
    }
}
