/*
 * Big-map state: explorable tile bounds, buildings, the fog-free tiles, the player and bosses, and
 * the building currently entered. Tiles are revealed one at a time or as a 3x3 block. Each tile
 * inside the bounds is added to the list once, and each new addition broadcasts
 * NotifyConfig::BigMapFogVoChange.
 */
using System.Collections.Generic;

[System.Serializable]
public class MapVo
{
    //全图可以探索的最大的tile数量
    public int maxTileX;
    public int maxTileY;
 
    public List<BuildingVo> allBuildingVoList;
    public List<CEIntVector2> noForgOfWarTileList;

    public BigMapActorVo player;
    public List<BigMapActorVo> bossList;

    //当前进入的buildingVo，领域大地图的时候，把其设置为空
    public BuildingVo currentEnterBuildVo;


    public MapVo()
    {
        allBuildingVoList = new List<BuildingVo>();
        noForgOfWarTileList = new List<CEIntVector2>();
        bossList = new List<BigMapActorVo>();
        player = new BigMapActorVo();
    }

    /// <summary>
    /// can't find will return null
    /// </summary>
    public BuildingVo GetBuildingVoAt(int _x,int _y)
    {
        // Matches on the building's own x and y and returns the first hit.
        return allBuildingVoList.Find(vo => vo.x == _x && vo.y == _y);
    }

    /// <summary>
    /// 这个点是否被迷雾覆盖，没有包含
    /// </summary>
    public bool isUnderGrayTile(int _tileX , int _tileY)
    {
        return !noForgOfWarTileList.Find(x => x == new CEIntVector2(_tileX, _tileY)).isInit;
    }

    public void MarkTileAroundNoForgOfWar(int _tileX ,int _tileY)
    {
        // For example, (0,0) reveals only (0,0), (0,1), (1,0) and (1,1), because the bounds check
        // drops negative coordinates.
        MarkTileNoForgOfWar(_tileX, _tileY);
        MarkTileNoForgOfWar(_tileX, _tileY + 1);
        MarkTileNoForgOfWar(_tileX, _tileY - 1);
        MarkTileNoForgOfWar(_tileX + 1, _tileY);
        MarkTileNoForgOfWar(_tileX + 1, _tileY + 1);
        MarkTileNoForgOfWar(_tileX + 1, _tileY - 1);
        MarkTileNoForgOfWar(_tileX - 1, _tileY);
        MarkTileNoForgOfWar(_tileX - 1, _tileY + 1);
        MarkTileNoForgOfWar(_tileX - 1, _tileY - 1);
    }

    public void MarkTileNoForgOfWar(int _tileX, int _tileY)
    {
        // Tiles run from 0 to maxTileX - 1 and maxTileY - 1.
        if (_tileX < 0 || _tileX >= maxTileX)
        {
            return;
        }
        if (_tileY < 0 || _tileY >= maxTileY)
        {
            return;
        }
        CEIntVector2 vo = new CEIntVector2(_tileX, _tileY);
        // The Contains check keeps the list free of duplicates, so revealing a tile again neither
        // adds it nor broadcasts.
        if (!noForgOfWarTileList.Contains(vo))
        {
            noForgOfWarTileList.Add(vo);
            CopyEngineFacade.NOTIFY.LaterBroadcast("NotifyConfig::BigMapFogVoChange");
        }
    }
}
