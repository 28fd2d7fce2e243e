/*
 * Base for the building generation steps. It holds the shared DTO and maps tile coordinates row by
 * row into its flat arrays, so tile (x, y) is index y * tileXNum + x. Placing a room parents it
 * under the room root, puts it on the 7 by 4.73 tile grid, runs its first-time creation and marks
 * its tiles blocked.
 */
using UnityEngine;

public class SceneGenBasic
{
    protected SceneGenDTO mDTO;

	public void SetDTO(SceneGenDTO _dto)
    {
        mDTO = _dto;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public virtual void Initialize()
    {
    }

    /// <summary>
    /// 生成数据
    /// </summary>
    public virtual void Generate()
    {
    }

    protected void MarkTileBlock(int _tileX, int _tileY)
    {
        mDTO.tileBlockArray[_tileY * mDTO.tileXNum + _tileX] = true;
    }

    protected bool IsTileBlock(int _tileX, int _tileY)
    {
        return mDTO.tileBlockArray[_tileY * mDTO.tileXNum + _tileX];
    }

    protected void MarkTileHasRoom(int _tileX, int _tileY, GameObject _room)
    {
        mDTO.tileRoomReferenceArray[_tileY * mDTO.tileXNum + _tileX] = _room;
    }

    protected GameObject TryToGetRoomByTile(int _tileX, int _tileY)
    {
        return mDTO.tileRoomReferenceArray[_tileY * mDTO.tileXNum + _tileX];
    }

    protected void SetRoomAtTile(GameObject _room, int _tileX, int _tileY, int _roomSize)
    {
        _room.transform.parent = mDTO.roomRootTrans;
        _room.transform.localPosition = new Vector3(_tileX * 7f, _tileY * 4.73f, 0f);
        SceneActiveCreateStuffBasic scaBasic = _room.GetComponent<SceneActiveCreateStuffBasic>();
        scaBasic.FirstTimeCreate();
        // A room of size n blocks n tiles along its row from its left tile, but only that left
        // tile stores the room reference. For example, size 3 at (2,1) blocks x 2 to 4 on floor 1.
        for (int i = _tileX; i < _tileX + _roomSize ; ++i)
        {
            MarkTileBlock(i, _tileY);
        }
        MarkTileHasRoom(_tileX, _tileY, _room);
    }
}
