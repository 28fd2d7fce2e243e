/// <summary>
/// Game-wide constants. ALL_TAG member names are the Unity tag strings (BDUtils.IsInTagList
/// compares tag == value.ToString()).
/// </summary>
public static class GlobalConfig
{
    public enum ALL_TAG
    {
        Untagged,
        GoodGuy,
        BadGuy,
        Door,
        RoadBlock,
        Wall,
        Stair,
        Lift,
        Item
    }

    /// <summary>
    /// The way an actor's art faces before any flip.
    /// </summary>
    public enum DIRECTION_2D
    {
        LEFT,
        RIGHT
    }

    /// <summary>
    /// NPC meta IDs a random NPC spot may create; each needs NpcInfoConfig and PrefabConfig entries.
    /// SceneRandomNPC shuffles this array in place.
    /// </summary>
    public static string[] RANDOM_NPC_META_ID_ARRAY = { "NPC01" };
}
