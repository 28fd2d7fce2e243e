/*
 * Lazily builds three map layout pools and runs GeneralUtils.ShuffleArray on each, once, on first
 * access: allMapInfoList from Config/MapPool, plus bornMapPool and normalMapPool from two separate
 * JSON files read in Initialize. Since this happens only when mInstance is first set, the arrays
 * keep the resulting order for the rest of the session.
 */
using System;
using UnityEngine;

/// <summary>
/// 读取地图模板pool
/// </summary>
[System.Serializable]
public class MetaMapPoolConfig
{

    private static MetaMapPoolConfig mInstance;

    public  MetaEachMapInfo[] allMapInfoList;
    /// <summary>
    /// Initialize assigns this and bornMapPool from their own files, replacing anything the MapPool
    /// JSON put in them.
    /// </summary>
    public  Code.Data.Meta.Json.PoolConfig.BigMap.MetaEachMapPoolInfo normalMapPool;
    public  Code.Data.Meta.Json.PoolConfig.BigMap.MetaEachMapPoolInfo bornMapPool;

    public static MetaMapPoolConfig instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new MetaMapPoolConfig();
                TextAsset textAsset = Resources.Load<TextAsset>("Config/MapPool");
                mInstance = JsonUtility.FromJson<MetaMapPoolConfig>(textAsset.text);
                mInstance.Initialize();
            }
            return mInstance;
        }
    }

    public void Initialize()
    {
        GeneralUtils.ShuffleArray<MetaEachMapInfo>(allMapInfoList);

        // Each pool file deserializes into a MetaEachMapPoolInfo wrapper, whose allMapInfoList is
        // then passed to ShuffleArray like the main list.
        TextAsset textAsset = Resources.Load<TextAsset>("Config/BornMapPool");
        bornMapPool = JsonUtility.FromJson<Code.Data.Meta.Json.PoolConfig.BigMap.MetaEachMapPoolInfo>(textAsset.text);
        GeneralUtils.ShuffleArray<MetaEachMapInfo>(bornMapPool.allMapInfoList);

        textAsset = Resources.Load<TextAsset>("Config/NormapMapPool");
        normalMapPool = JsonUtility.FromJson<Code.Data.Meta.Json.PoolConfig.BigMap.MetaEachMapPoolInfo>(textAsset.text);
        GeneralUtils.ShuffleArray<MetaEachMapInfo>(normalMapPool.allMapInfoList);
    }
}
