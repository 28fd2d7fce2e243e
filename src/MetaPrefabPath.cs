/*
 * Maps prefab names to resource paths, read from the PrefabPath object of Config/PrefabConfig on
 * first access. MiniJSON gives a string-keyed dictionary for arbitrary names, which JsonUtility
 * can't produce.
 */
using MiniJSON;
using System.Collections.Generic;
using UnityEngine;

public class MetaPrefabPath {
    private static MetaPrefabPath mInstance;

    private Dictionary<string, string> mPrefabPathDic;

    public static MetaPrefabPath instance {
        get {
            if (mInstance == null) {
                mInstance = new MetaPrefabPath();
                mInstance.Initialize();
            }
            return mInstance;
        }
    }

    void Initialize() {
        string jsonStr = Resources.Load<TextAsset>("Config/PrefabConfig").text;
        Dictionary<string, object> json = Json.Deserialize(jsonStr) as Dictionary<string, object>;
        // A missing PrefabPath key throws KeyNotFoundException, and the as-casts yield null if the
        // JSON has a different shape.
        Dictionary<string, object> prefabInfoList = json["PrefabPath"] as Dictionary<string, object>;
        this.mPrefabPathDic = new Dictionary<string, string>();
        foreach(KeyValuePair<string, object> keyValuePair in prefabInfoList) {
            // Each value must be a JSON string; a number or object fails the cast with
            // InvalidCastException.
            this.mPrefabPathDic.Add(keyValuePair.Key, (string)keyValuePair.Value);
        }
    }

    public string GetPath(string _prefabName) {
        string path;
        if (this.mPrefabPathDic.TryGetValue(_prefabName, out path)) {
            return path;
        }

        // A miss logs and returns null instead of a path.
        Debug.LogError("Can't find prefab with name: " + _prefabName + " chekc PrefabConfig.json");
        return null;
    }
}
