/*
 * Loads scene generation data from Config/SceneGenerateConfig on first access. Initialize groups
 * rooms by a style and size key, sums each group's weights and initializes every building so its
 * own weighted picks work. GetRandomRoomInfoByStyle rolls a room for a style and size,
 * GetNewRandomRoom resolves that room's prefabID through MetaPrefabPath and instantiates the
 * loaded prefab, and the building queries filter or search buildingList.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MetaSceneGenerate {
    private static MetaSceneGenerate mInstance;

    public MetaSceneGenerateBuildingInfo[] buildingList;

    /// <summary>
    /// Rooms grouped by style and size key, in JSON order, which decides the weight span each room
    /// covers.
    /// </summary>
    private Dictionary<string, List<MetaSubRoomInfo>> mRoomInfoDic;

    /// <summary>
    /// Total room weight per key, the inclusive upper bound of that key's roll.
    /// </summary>
    private Dictionary<string, int> mRoomInfoMaxWeight;

    public MetaSubRoomInfo[] roomList;

    public static MetaSceneGenerate instance {
        get {
            if (mInstance == null) {
                TextAsset textAsset = Resources.Load<TextAsset>("Config/SceneGenerateConfig");
                mInstance = JsonUtility.FromJson<MetaSceneGenerate>(textAsset.text);
                mInstance.Initialize();
            }
            return mInstance;
        }
    }

    public void Initialize() {
        this.mRoomInfoDic = new Dictionary<string, List<MetaSubRoomInfo>>();
        this.mRoomInfoMaxWeight = new Dictionary<string, int>();
        foreach (MetaSubRoomInfo metaRoom in this.roomList) {
            // Key form is style, underscore, size: style "A" with size 2 gives "A_2", the same
            // string GetRandomRoomInfoByStyle builds.
            string styleKey = metaRoom.roomStyle + "_" + metaRoom.roomSize;
            List<MetaSubRoomInfo> styleList;
            if (!this.mRoomInfoDic.TryGetValue(styleKey, out styleList)) {
                styleList = new List<MetaSubRoomInfo>();
                mRoomInfoDic.Add(styleKey, styleList);
            }
            styleList.Add(metaRoom);

            // Starting each key at 0 lets the += below accumulate from the key's first room
            // onward.
            if (!this.mRoomInfoMaxWeight.ContainsKey(styleKey)) {
                this.mRoomInfoMaxWeight.Add(styleKey, 0);
            }

            this.mRoomInfoMaxWeight[styleKey] += metaRoom.weight;
        }

        // Each building needs its weight totals before GetRandomStyleKey or
        // GetRandomBuildingTemplate can roll.
        foreach (MetaSceneGenerateBuildingInfo info in buildingList) {
            info.Initialize();
        }
    }

    /// <summary>
    /// Returns a new list holding every FIX_BUILDING entry in buildingList order; the entries
    /// themselves are shared objects.
    /// </summary>
    public List<MetaSceneGenerateBuildingInfo> GetNewMustShowBuildingList() {
        List<MetaSceneGenerateBuildingInfo> result = new List<MetaSceneGenerateBuildingInfo>();

        foreach (MetaSceneGenerateBuildingInfo info in this.buildingList) {
            if (info.buildingType == MetaSceneGenerateBuildingInfo.BUILDING_TYPE.FIX_BUILDING) {
                result.Add(info);
            }
        }

        return result;
    }

    public MetaSubRoomInfo GetRandomRoomInfoByStyle(string _style, int _roomSize) {
        List<MetaSubRoomInfo> subRoomList;
        if (this.mRoomInfoDic.TryGetValue(_style + "_" + _roomSize, out subRoomList)) {
            // Both dictionaries get the same keys in Initialize, so this key exists whenever the
            // lookup above succeeded.
            int maxWeight = this.mRoomInfoMaxWeight[_style + "_" + _roomSize];
            // The roll runs 1 to maxWeight inclusive: with weights 3 and 7, rolls 1 to 3 return
            // the first room and 4 to 10 the second, matched by the >= below.
            int randomWeight = Random.Range(1, maxWeight + 1);
            int currentWeight = 0;
            foreach (MetaSubRoomInfo metaSubRoom in subRoomList) {
                currentWeight += metaSubRoom.weight;
                if (currentWeight >= randomWeight) {
                    return metaSubRoom;
                }
            }
        }

        // Reached for an unknown style and size, and also when the group's weights sum to 0:
        // Random.Range(1, 1) returns 1, which a running total of 0 never reaches.
        Debug.LogError("Can't get room prefab name with style : " + _style + " size : " + _roomSize);
        return null;
    }

    public GameObject GetNewRandomRoom(string _style, int _roomSize) {
        MetaSubRoomInfo prefabInfo = this.GetRandomRoomInfoByStyle(_style, _roomSize);
        // The prefab path comes from MetaPrefabPath by prefabID, and Instantiate copies the loaded
        // asset so every call returns a new scene object.
        return GameObject.Instantiate<GameObject>(CopyEngineFacade.RES.GetRes<GameObject>(MetaPrefabPath.instance.GetPath(prefabInfo.prefabID)));
    }

    public MetaSceneGenerateBuildingInfo GetBuildingInfoByID(string _ID) {
        foreach (MetaSceneGenerateBuildingInfo info in buildingList) {
            if (info.ID == _ID) {
                return info;
            }
        }

        Debug.LogError("Can't get building info with ID: " + _ID);
        // An unknown ID logs and falls back to the first building instead of null; an empty
        // buildingList throws here.
        return this.buildingList[0];
    }
}
