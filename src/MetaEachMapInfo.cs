/*
 * One map layout: the list of tile placements that make it up.
 */
using UnityEngine;

[System.Serializable]
public class MetaEachMapInfo
{

    public MetaEachBuildingTiledInfo[] allTileInfoList;
}
