using UnityEngine;

public class SceneGenRooms : SceneGenBasic
{
    MetaBuildingTemplate mBuildingTemplate;

    public override void Initialize()
    {
 
    }

    public void SetBuildingTemplate(MetaBuildingTemplate _meta)
    {
        mBuildingTemplate = _meta;
    }

	/// <summary>
	/// 生成所有的房间,逐层生成
	/// </summary>
	public override void Generate()
	{
        if (mBuildingTemplate != null)
        {
            foreach (MetaBuildingTemplateRoomInfo info in mBuildingTemplate.allTileInfoList)
            {
                CreateRoomAt(info.tileX, info.tileY, info.styleID, info.size);
            }
        }

        for (int tileY = 0; tileY < mDTO.tileYNum; ++tileY)
        {
            DoFillEachFloorEmptySpace(tileY);
        }
    }

    void DoFillEachFloorEmptySpace(int _floor)
    {
        // Each pass fills the leftmost gap on the floor, or its first part; the loop ends only when
        // no free tile is left.
        while (true)
        {
            /// 首先拿到第一个没有占据的地块
            int notEmptyIndex = FindFirstNotEmptyIndex(_floor);
            if (notEmptyIndex < 0)
                break;
            /// 从首个无填充的地块开始一格一格往前面测试 直到找到紧挨着的有效空间数量
            /// A gap longer than the template table is filled a table's width at a time.
            int eSize = Mathf.Min(FindEmptySpaceSize(notEmptyIndex, _floor), RoomRandomTemplate.template.Length);
            /// 再根据这个找到的无效数量 随机出一个此无效数量的房间生成组合
            int[] roomGenTemplate = GetRoomGenTemplateByEmptySize(eSize);
            /// 最后依据此房间生成组合创建房间
            foreach (int roomSize in roomGenTemplate)
            {
                string style = mDTO.metaBuildingInfo.GetRandomStyleKey();
                CreateRoomAt(notEmptyIndex, _floor, style, roomSize);
                // Room sizes from one template add up to eSize, so each pass fills the gap or,
                // when it is longer than the table, its first eSize tiles.
                notEmptyIndex += roomSize;
            }
        }
    }

    int FindFirstNotEmptyIndex(int _floor)
    {
        for (int tileX = 0; tileX < mDTO.tileXNum; ++tileX)
        {
            if (IsTileBlock(tileX, _floor) == false)
            {
                return tileX;
            }
        }
        return -1;
    }

    int FindEmptySpaceSize(int _startIndex, int _floor)
    {
        int ret = 0;
        for (int tileX = _startIndex; tileX < mDTO.tileXNum; ++tileX)
        {
            if (IsTileBlock(tileX, _floor) == false)
            {
                ret++;
            }
            else
            {
                return ret;
            }
        }
        return ret;
    }

    int[] GetRoomGenTemplateByEmptySize(int _emptySize)
    {
        // Templates are grouped by gap size, group n - 1 serving size n; a gap longer than the
        // table gives an empty list.
        if ((_emptySize - 1) < RoomRandomTemplate.template.Length && _emptySize > 0)
        {
            int[][] match = RoomRandomTemplate.template[_emptySize - 1];
            int[] ret = match[Random.Range(0, match.Length)];
            // Shuffling reorders the shared template array in place.
            GeneralUtils.ShuffleArray(ret);
            return ret;
        }
        Debug.LogError("Can't find random template with empty size : " + _emptySize);
        return new int[] { };
    }

    void CreateRoomAt(int _startIndex, int _floor, string _style, int _roomSize)
    {
        /// 随机出一个房间
        GameObject go = MetaSceneGenerate.instance.GetNewRandomRoom(_style,_roomSize);
        SetRoomAtTile(go, _startIndex, _floor, _roomSize);
    }
}
