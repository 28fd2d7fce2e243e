/*
 * One tile placement in a map layout; key names what sits at tileX, tileY, with three reserved
 * special values.
 */
using UnityEngine;

[System.Serializable]
public class MetaEachBuildingTiledInfo
{

    public const string SPECIAL_KEY_FIXED_BUILDING = "StoryPlace";
    public const string SPECIAL_KEY_SAFE_HOUSE = "SafeRoom";
    public const string SPECIAL_KEY_NPC = "NPC";

    public string key;

    public int tileX;

    public int tileY;
}
