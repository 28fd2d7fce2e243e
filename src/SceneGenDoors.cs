/*
 * Adds doors and outer walls once rooms are placed. It puts a left door on every room-referenced
 * tile outside column 0, an entrance on the left of tile (0,0) and an exit on the right of the
 * last tile of floor 0. It also puts a wall block on both outer sides of each floor above the
 * ground floor. Doors read the room references that SetRoomAtTile stores, so this must run after
 * room generation.
 */
using UnityEngine;

public class SceneGenDoors : SceneGenBasic
{
    /// <summary>
    /// 添加门和墙体
    /// </summary>
    public override void Generate()
    {
		// 这里需要对每一个左边加门
		CreateEachInnerRoomLeftDoor();
		// 再添加入口和出口的门
		CreateEnterAndExistDoor();
        // 最后添加垂直墙体
        CreateBuildingBlock();
    }

	/// <summary>
	/// 为每个内部房间左侧加门
	/// </summary>
	void CreateEachInnerRoomLeftDoor()
	{
		for (int tileX = 1; tileX < mDTO.tileXNum; ++tileX)
		{
			for (int tileY = 0; tileY < mDTO.tileYNum; ++tileY)
			{
                TryToCreateDoorAt(tileX, tileY,true, false);
			}
		}
	}

	void CreateEnterAndExistDoor()
	{
		TryToCreateDoorAt(0, 0, true,true);
		TryToCreateDoorAt(mDTO.tileXNum - 1, 0, false,true);
	}

    public void CreateBuildingBlock()
    {
        GameObject blockPrefab = CopyEngineFacade.RES.GetRes<GameObject>(MetaPrefabPath.instance.GetPath("RoomBlock"));
        for (int tileY = 1; tileY < mDTO.tileYNum; ++tileY)
        {
            DoCretaePrefabAtTilePos(0, tileY, true, blockPrefab);
            DoCretaePrefabAtTilePos(mDTO.tileXNum - 1, tileY, false, blockPrefab);
        }
    }

    void TryToCreateDoorAt(int _tileX, int _tileY, bool _isAtRoomLeft, bool _isIgnoreRoomNotExist)
    {
        GameObject room = TryToGetRoomByTile(_tileX, _tileY);
        // Multi-tile rooms keep their reference only at their left tile, so doors appear only
        // where a room starts. The entrance and exit calls pass true to place a door even without
        // a room.
        if (room != null || _isIgnoreRoomNotExist)
        {
            string key = UnityEngine.Random.Range(0, 101) >= 50 ? "DoorLeft" : "DoorRight";
            // 因为现在只做了一种类型的门,所以这里临时写死
            key = "DoorLeft";
            GameObject prefab = CopyEngineFacade.RES.GetRes<GameObject>(MetaPrefabPath.instance.GetPath(key));
            DoCretaePrefabAtTilePos(_tileX, _tileY, _isAtRoomLeft, prefab);
        }
    }

    void DoCretaePrefabAtTilePos(int _tileX, int _tileY, bool _isLeft, GameObject _prefab)
    {
        Vector3 pos = Vector3.zero;
        // Left uses the tile's own left edge and right uses the next tile's edge. For example,
        // tile 2 gives x 14 or 21, each plus 0.234.
        pos.x = _isLeft ? _tileX * 7f : (_tileX + 1) * 7f;
        pos.x += 0.234f;
        pos.y = _tileY * 4.73f;

        GameObject door = GameObject.Instantiate<GameObject>(_prefab);
        door.transform.parent = mDTO.roomRootTrans;
        door.transform.localPosition = pos;
        SceneActiveCreateStuffBasic asb = door.GetComponent<SceneActiveCreateStuffBasic>();
        if (asb != null)
        {
            // 目前block不需要被数据驱动所以这里要判断
            asb.FirstTimeCreate();
        } 
    }
}
