/*
 * Lazily loads actor definitions from Config/ActorConfig JSON on first access to instance;
 * GetActorInfo finds one by ID with a linear scan.
 */
using UnityEngine;

[System.Serializable]
public class MetaActorConfig {
    private static MetaActorConfig mInstance;
    public MetaActorInfo[] actorList;

    public static MetaActorConfig instance {
        get {
            if (mInstance == null) {
                mInstance = new MetaActorConfig();
                TextAsset textAsset = Resources.Load<TextAsset>("Config/ActorConfig");
                mInstance = JsonUtility.FromJson<MetaActorConfig>(textAsset.text);
                mInstance.Initialize();
            }
            return mInstance;
        }
    }

    public void Initialize() {
        
    }

    /// <summary>
    /// Returns the first entry whose ID matches; with no match it logs and returns null, so callers
    /// must check the result.
    /// </summary>
    public MetaActorInfo GetActorInfo(string _ID) {
        foreach(MetaActorInfo info in actorList) {
            if (info.ID == _ID) {
                return info;
            }
        }
        Debug.LogError("Can't get actor meta info with ID: " + _ID);
        return null;
    }
}
