/*
 * One actor's JSON row: its ID, prefab key, combat stats and chest drop chance.
 */
using UnityEngine;

[System.Serializable]
public class MetaActorInfo {

    public string ID;

    public string prefabID;

    public int enemyValue;

    public int blood;

    public int attack;

    //1 - 100
    public int dropChestPercent;

}
