/*
 * Converts between tile indices and world positions on a grid of 1.2-unit square tiles that starts
 * at the origin.
 */
using UnityEngine;

public class BigMapUtils
{
    public static Vector3 GetTileCenterPos(int _tileX, int _tileY)
    {
        Vector3 tileCenterPos = Vector3.zero;
        // Tile 2 gives 2*1.2+0.6 = 3.0, the middle of the span 2.4 to 3.6.
        tileCenterPos.x = _tileX * 1.2f + 0.6f;
        tileCenterPos.y = _tileY * 1.2f + 0.6f;

        return tileCenterPos;
    }

    public static CEIntVector2 GetTileIndexByPos(Vector3 _posV3)
    {
        // Flooring maps any point inside a tile back to its index: 3.0/1.2 = 2.5 floors to 2.
        return new CEIntVector2(Mathf.FloorToInt(_posV3.x / 1.2f), Mathf.FloorToInt(_posV3.y / 1.2f));
    }
}
