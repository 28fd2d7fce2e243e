public enum TILE_SERACH_TYPE
{
    FOUR_DIRECTION,
    EIGHT_DIRECTION
}

/// <summary>
/// A tile visited by CEPathFind; x and y are what the engine reads, the rest is search state.
/// </summary>
public class CEPathFindNode
{
    public int x;
    public int y;
    internal int g;
    internal bool isClosed;
    internal CEPathFindNode parent;

    public CEPathFindNode(int _x, int _y)
    {
        x = _x;
        y = _y;
    }
}

/// <summary>
/// The map side of a search: whether a tile can be walked and its score (the estimate to the end,
/// in hundredths of a tile), and how many neighbours a tile has.
/// </summary>
public abstract class CEPathFindBasic
{
    public abstract void GetTileProperty(int _tileX, int _tileY, CEPathFindNode _start, CEPathFindNode _end, out bool _isWalkable, out int _score);

    public abstract TILE_SERACH_TYPE GetTileSerachType();
}

public class CEPathFindResult
{
    public bool isHavePath;
    /// <summary>
    /// From the start tile to the end tile, both included; empty when there is no path.
    /// </summary>
    public CEIntVector2[] paths = new CEIntVector2[0];
}
