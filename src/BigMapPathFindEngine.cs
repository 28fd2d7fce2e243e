/*
 * Path-finding rules for the big map: every tile is walkable and the search uses eight neighbours.
 * A tile's score is its straight-line distance to the goal times 100, truncated, so an offset of
 * (3,4) scores 500.
 */
using UnityEngine;

/// <summary>
/// 大地图寻路引擎
/// </summary>
public class BigMapPathFindEngine : CEPathFindBasic
{
    //获取当前tile的属性
    public override void GetTileProperty(int _tileX, int _tileY, CEPathFindNode _star, CEPathFindNode _end, out bool _isWalkable, out int _score)
    {
        _isWalkable = true;
        _score = (int)(Vector2.Distance(new Vector2(_tileX, _tileY), new Vector2(_end.x, _end.y)) * 100);
    }

    //获取是几方格的计算
    public override TILE_SERACH_TYPE GetTileSerachType()
    {
        return TILE_SERACH_TYPE.EIGHT_DIRECTION;
    }
}
