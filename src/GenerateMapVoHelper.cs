/*
 * Builds a fresh random MapVo from a grid of map groups, each 10×10 tiles, using tile layouts from
 * MetaMapPoolConfig. One randomly chosen group uses the born pool and supplies the starting safe
 * house. Each group turns its tiles into buildings and also records candidate spots for special
 * buildings, NPCs and safe rooms in the shared lists. After all groups are done, the three Do
 * methods fill those spots and place the player. They depend on the lists having been completely
 * filled first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GenerateMapVoHelper
{
    private MapVo mMapVo;

    public MapVo GenerateMapVo(int _xMapNum, int _yMapNum)
    {
        mMapVo = new MapVo();
        
        // Tile bounds are the group counts times 10, so 3×2 groups give 30×20 tiles.
        mMapVo.maxTileX = _xMapNum * 10;
        mMapVo.maxTileY = _yMapNum * 10;
        // Every generation resets the shared lists, so no state from an earlier call carries over.
        mRemainFixedBuildingPosList = new List<Vector2Int>();
        mNPCPosList = new List<Vector2Int>();
        mNotStartSafeHouseList = new List<BuildingVo>();
        //特殊建筑
        mAllSpecialBuildingMetaList = MetaSceneGenerate.instance.GetNewMustShowBuildingList();
        // The list is shuffled once. Groups then take special buildings from its front, so the
        // order decides which group gets which one.
        GeneralUtils.ShuffleList(mAllSpecialBuildingMetaList);

        //首先,决定哪个地图是出生点
        var bornMapX = UnityEngine.Random.Range(0, _xMapNum);
        var bornMapY = UnityEngine.Random.Range(0, _yMapNum);

        // Groups are visited X-major, so group (x,y) uses pool entry x × _yMapNum + y. Each pool
        // needs at least _xMapNum × _yMapNum entries.
        var poolIndex = 0;
        for (int mapGroupX = 0; mapGroupX < _xMapNum; mapGroupX++)
        {
            for (int mapGroupY = 0; mapGroupY < _yMapNum; mapGroupY++)
            {
                // Only the born group takes its layout from the born pool, and it still uses the
                // same running index as the normal pool.
                if (mapGroupX == bornMapX && mapGroupY == bornMapY)
                {
                    //出生点
                    DoGenerateEachMapGroup(mapGroupX, mapGroupY, MetaMapPoolConfig.instance.bornMapPool.allMapInfoList[poolIndex], true);
                }
                else
                {
                    DoGenerateEachMapGroup(mapGroupX, mapGroupY, MetaMapPoolConfig.instance.normalMapPool.allMapInfoList[poolIndex], false);
                }

                poolIndex++;
            }
        }

        // These steps run after every group has added its entries to the lists. Fixed buildings
        // must also wait until the groups have taken their special buildings.
        DoPushNpcBuilding();
        DoPushRemainFixedBuilding();
        DoSetStartSafeHouseAndForgOfWar();

        return mMapVo;
    }

    private void DoGenerateEachMapGroup(int _mapGorupX, int _mapGroupY, MetaEachMapInfo _meta, bool _isStartSafeHouse)
    {
        //安全屋生成数量限制
        var tempSaveHouseList = new List<BuildingVo>();
        var showedStoryPlaceNum = 0;
        foreach (var eachBuildingTiledInfo in _meta.allTileInfoList)
        {
            var eachBuildingVo = new BuildingVo();
            // A group's tiles are offset by 10 per group, so group (2,1) with tile (4,7) produces
            // a building at (24,17).
            eachBuildingVo.x = _mapGorupX * 10 + eachBuildingTiledInfo.tileX;
            eachBuildingVo.y = _mapGroupY * 10 + eachBuildingTiledInfo.tileY;
            eachBuildingVo.metaBuildingType = eachBuildingTiledInfo.key;

            if (eachBuildingTiledInfo.key == "SafeRoom")
            {
                // Safe rooms are not added to the map here. Only the one chosen below for each
                // group survives, and it is added later as a SafeHouse.
                tempSaveHouseList.Add(eachBuildingVo);
            }
            else if (eachBuildingTiledInfo.key == "StoryPlace")
            {
                // Only the first StoryPlace in a group gets the next special building. Any later
                // ones become spare spots for DoPushRemainFixedBuilding.
                if (showedStoryPlaceNum < 1)
                {
                    showedStoryPlaceNum++;
                    eachBuildingVo.metaBuildingType = mAllSpecialBuildingMetaList[0].ID;
                    mAllSpecialBuildingMetaList.RemoveAt(0);
                    mMapVo.allBuildingVoList.Add(eachBuildingVo);
                }
                else
                {
                    var remainFixBuildingPos = new Vector2Int(eachBuildingVo.x, eachBuildingVo.y);
                    mRemainFixedBuildingPosList.Add(remainFixBuildingPos);
                }
            }
            else if (eachBuildingTiledInfo.key == "NPC")
            {
                var npcPos = new Vector2Int(eachBuildingVo.x, eachBuildingVo.y);
                mNPCPosList.Add(npcPos);
            }
            else
            {
                // Any other tile key becomes a building of that type at its position.
                mMapVo.allBuildingVoList.Add(eachBuildingVo);
            }
        }

        // Every group's layout needs at least one SafeRoom, because one is picked at random from
        // the temporary list.
        if (_isStartSafeHouse)
        {
            mStartSafeHouseVo = tempSaveHouseList[UnityEngine.Random.Range(0, tempSaveHouseList.Count)];
        }
        else
        {
            mNotStartSafeHouseList.Add(tempSaveHouseList[UnityEngine.Random.Range(0, tempSaveHouseList.Count)]);
        }
    }

    private List<MetaSceneGenerateBuildingInfo> mAllSpecialBuildingMetaList;
    private List<Vector2Int> mRemainFixedBuildingPosList;
    private List<Vector2Int> mNPCPosList;
    private List<BuildingVo> mNotStartSafeHouseList;
    private BuildingVo mStartSafeHouseVo;

    private void DoPushRemainFixedBuilding()
    {
        //放建筑
        GeneralUtils.ShuffleList(mRemainFixedBuildingPosList);
        for (int index = 0; index < mAllSpecialBuildingMetaList.Count; index++)
        {
            var eachBuildingVo = new BuildingVo();
            // Each special building left after the groups needs its own spare StoryPlace spot, so
            // the spot list must be at least as long as the remaining special list.
            eachBuildingVo.x = mRemainFixedBuildingPosList[index].x;
            eachBuildingVo.y = mRemainFixedBuildingPosList[index].y;
            eachBuildingVo.metaBuildingType = mAllSpecialBuildingMetaList[index].ID;
            mMapVo.allBuildingVoList.Add(eachBuildingVo);
        }
    }

    private void DoPushNpcBuilding()
    {
        //2个NPC
        GeneralUtils.ShuffleList(mNPCPosList);
        // Exactly two NPCs are placed, at random among the collected spots, so the layouts must
        // supply at least two NPC tiles in total.
        for (int index = 0; index < 2; index++)
        {
            var eachBuildingVo = new BuildingVo();
            eachBuildingVo.x = mNPCPosList[index].x;
            eachBuildingVo.y = mNPCPosList[index].y;
            eachBuildingVo.metaBuildingType = "NPC";
            mMapVo.allBuildingVoList.Add(eachBuildingVo);
        }
    }

    private void DoSetStartSafeHouseAndForgOfWar()
    {
        // The shuffle changes only the order in which these safe houses are added to the building
        // list.
        GeneralUtils.ShuffleList(mNotStartSafeHouseList);
        // The starting safe house is the only one marked isSetAsSafeHouse. WelcomeSceneStartHelper
        // looks for that flag when it resumes a game.
        mStartSafeHouseVo.isSetAsSafeHouse = true;
        mStartSafeHouseVo.metaBuildingType = "SafeHouse";

        foreach (var eachSafeHouseVo in mNotStartSafeHouseList)
        {
            eachSafeHouseVo.isSetAsSafeHouse = false;
            eachSafeHouseVo.metaBuildingType = "SafeHouse";
        }
        mMapVo.allBuildingVoList.AddRange(mNotStartSafeHouseList);
        mMapVo.allBuildingVoList.Add(mStartSafeHouseVo);
        // The fog is cleared both around the safe house and around the player's starting tile.
        mMapVo.MarkTileAroundNoForgOfWar(mStartSafeHouseVo.x, mStartSafeHouseVo.y);

        //玩家初始化
        mMapVo.player.x = mStartSafeHouseVo.x - 1;
        mMapVo.player.y = mStartSafeHouseVo.y;
        mMapVo.MarkTileAroundNoForgOfWar(mMapVo.player.x, mMapVo.player.y);
    }
}
