/*
 * Building definition from the scene generation config: type, level, enemy and drop lists, visuals
 * and two weighted tables. Initialize sums the room style and template weights; it must run before
 * GetRandomStyleKey or GetRandomBuildingTemplate, which roll from 1 to that sum inclusive and walk
 * running totals until one reaches the roll.
 */
using UnityEngine;

[System.Serializable]
public class MetaSceneGenerateBuildingInfo {
    /// <summary>
    /// Explicit values match the integers in the JSON; FIX_BUILDING entries are the ones
    /// MetaSceneGenerate returns from GetNewMustShowBuildingList.
    /// </summary>
    public enum BUILDING_TYPE {
        RANDOM_SHOW = 0, FIX_BUILDING = 1,
        SAFE_HOUSE = 2, NPC_BUILDING = 3,
    }

    public MetaSceneGenerateBuildingTemplateInfo[] buildingTemplateList;
    public BUILDING_TYPE buildingType;
    public string[] enemyIDList;
    public string[] dropItemList;
    public string ID;

    public int level;
    /// <summary>
    /// Sums cached by Initialize; both stay 0 until it runs.
    /// </summary>
    private int mMaxBuildingTempleteWeight;
    private int mMaxRoomStyleWeight;

    public int openLightPrecent;
    public string prefab;
    public string bigIcon;
    public MetaSceneGenerateRoomStyleType[] roomStyleList;

    public void Initialize() {
        this.mMaxRoomStyleWeight = 0;
        foreach (MetaSceneGenerateRoomStyleType type in this.roomStyleList) {
            this.mMaxRoomStyleWeight += type.weight;
        }

        this.mMaxBuildingTempleteWeight = 0;
        foreach (MetaSceneGenerateBuildingTemplateInfo info in this.buildingTemplateList) {
            this.mMaxBuildingTempleteWeight += info.weight;
        }
    }

    public string GetRandomStyleKey() {
        // Style weights 2 and 5 give a sum of 7; rolls 1 to 2 return the first key and 3 to 7 the
        // second.
        int randomWeight = Random.Range(1, this.mMaxRoomStyleWeight + 1);
        int currentWeight = 0;
        foreach (MetaSceneGenerateRoomStyleType style in this.roomStyleList) {
            currentWeight += style.weight;
            if (currentWeight >= randomWeight) {
                return style.key;
            }
        }

        // Reached when the weight sum is 0, including when Initialize never ran, because
        // Random.Range(1, 1) returns 1 and no running total reaches it.
        Debug.LogError("Can't get random style key with building ID: " + ID);
        return null;
    }

    public MetaSceneGenerateBuildingTemplateInfo GetRandomBuildingTemplate() {
        int randomWeight = Random.Range(1, this.mMaxBuildingTempleteWeight + 1);
        int currentWeight = 0;
        foreach (MetaSceneGenerateBuildingTemplateInfo info in this.buildingTemplateList) {
            currentWeight += info.weight;
            if (currentWeight >= randomWeight) {
                return info;
            }
        }

        // Same fallback as the style roll, for a template weight sum of 0.
        Debug.LogError("Can't get random building template with building ID: " + ID);
        return null;
    }
}
