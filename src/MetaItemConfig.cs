/*
 * Lazily loads items from Config/ItemConfig; Initialize then builds an ID dictionary and a list in
 * itemList order, which GetMetaItemByID and GetMetaItemList serve.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MetaItemConfig {
    private static MetaItemConfig mInstance;
    public MetaItem[] itemList;

    public Dictionary<string, MetaItem> mMetaItemDic;

    public List<MetaItem> mMetaItemList;

    public static MetaItemConfig instance {
        get {
            if (mInstance == null) {
                mInstance = new MetaItemConfig();
                TextAsset textAsset = Resources.Load<TextAsset>("Config/ItemConfig");
                mInstance = JsonUtility.FromJson<MetaItemConfig>(textAsset.text);
                mInstance.Initialize();
            }
            return mInstance;
        }
    }

    public List<MetaItem> GetMetaItemList() {
        // Returns the cached list itself, so a caller that adds or removes entries changes it for
        // every later caller.
        return mMetaItemList;
    }

    public void Initialize() {
        mMetaItemList = new List<MetaItem>();
        mMetaItemDic = new Dictionary<string, MetaItem>();
        foreach(MetaItem meta in this.itemList) {
            // Add throws on a repeated item ID, so IDs must be unique in the JSON.
            mMetaItemDic.Add(meta.ID, meta);
            mMetaItemList.Add(meta);
        }
    }

    public MetaItem GetMetaItemByID(string _id) {
        MetaItem meta;
        if (mMetaItemDic.TryGetValue(_id, out meta)) {
            return meta;
        }
        // An unknown ID logs and returns null.
        Debug.LogError("Can't get item meta with ID : " + _id);
        return null;
    }

}
