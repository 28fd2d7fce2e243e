/*
 * Lazily loads the NPC config from Config/NpcInfoConfig JSON on first access to instance, then
 * indexes npcList by npcMetaID so GetNpcInfo is a single dictionary lookup.
 */
using Code.Data.Meta.Json.NpcConfig;
using System.Collections.Generic;
using UnityEngine;

namespace Code.Data.Meta.Json.NpcConfig
{
    [System.Serializable]
    public class MetaNpcConfig {
        private static MetaNpcConfig mInstance;
        public MetaNpcInfo[] npcList;

        private Dictionary<string, MetaNpcInfo> mNpcInfoDic;

        public static MetaNpcConfig instance {
            get {
                if (mInstance == null) {
                    mInstance = new MetaNpcConfig();
                    TextAsset textAsset = Resources.Load<TextAsset>("Config/NpcInfoConfig");
                    mInstance = JsonUtility.FromJson<MetaNpcConfig>(textAsset.text);
                    // Must run after deserialization because JsonUtility never fills the private
                    // Dictionary; without it GetNpcInfo would read a null dictionary.
                    mInstance.Initialize();
                }
                return mInstance;
            }
        }

        void Initialize() {
            mNpcInfoDic = new Dictionary<string, MetaNpcInfo>();
            foreach (MetaNpcInfo info in this.npcList) {
                // Dictionary.Add throws on a repeated npcMetaID, so each ID must appear only once
                // in the JSON.
                mNpcInfoDic.Add(info.npcMetaID, info);
            }
        }

        public MetaNpcInfo GetNpcInfo(string _npcMetaID) {
            MetaNpcInfo info;
            // On a miss TryGetValue leaves info null, so the caller gets null after the error log.
            if (!mNpcInfoDic.TryGetValue(_npcMetaID, out info)) {
                Debug.LogError("Can't find meta npc info with id: " + _npcMetaID);
            }
            return info;
        }
    }
}
