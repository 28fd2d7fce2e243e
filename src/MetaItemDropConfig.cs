/*
 * Lazily loads drop tables from Config/ItemDropConfig, initializes each one and indexes them by
 * key; CreateNewDropList rolls a fresh item list for a key.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MetaItemDropConfig {
    private static MetaItemDropConfig mInstance;
    private Dictionary<string, MetaItemDropInfo> dropDic;
    public MetaItemDropInfo[] dropList;

    public static MetaItemDropConfig instance {
        get {
            if (mInstance == null) {
                mInstance = new MetaItemDropConfig();
                TextAsset textAsset = Resources.Load<TextAsset>("Config/ItemDropConfig");
                mInstance = JsonUtility.FromJson<MetaItemDropConfig>(textAsset.text);
                mInstance.Initialize();
            }
            return mInstance;
        }
    }

    public void Initialize() {
        dropDic = new Dictionary<string, MetaItemDropInfo>();
        foreach (MetaItemDropInfo info in dropList) {
            // Each table must build its batch groups and weight totals here before it can roll.
            info.Initialize();
            dropDic.Add(info.key, info);
        }
    }

    public List<ItemVo> CreateNewDropList(string _key) {
        MetaItemDropInfo metaInfo = null;
        if (dropDic.TryGetValue(_key, out metaInfo)) {
            return metaInfo.CreateNewDropList();
        }
        // An unknown key logs and returns null, not an empty list.
        Debug.LogError("Can't get drop meta with key: " + _key);
        return null;
    }
}
