// Stand-in for Super Tilemap Editor (CreativeSpore.SuperTilemapEditor): a tilemap as a grid of tile data
// (uint.MaxValue = empty). Meshes are visual: UpdateMesh only marks the grid as built.
using System.Collections.Generic;
using UnityEngine;

namespace CreativeSpore.SuperTilemapEditor
{
    public class STETilemap : MonoBehaviour
    {
        Dictionary<(int, int), uint> tiles = new Dictionary<(int, int), uint>();
        public bool IsMeshDirty { get; private set; }

        public uint GetTileData(int gridX, int gridY) { return tiles.TryGetValue((gridX, gridY), out var d) ? d : uint.MaxValue; }

        public void SetTileData(int gridX, int gridY, uint tileData)
        {
            tiles[(gridX, gridY)] = tileData;
            IsMeshDirty = true;
        }

        public void Erase(int gridX, int gridY) { IsMeshDirty |= tiles.Remove((gridX, gridY)); }
        public void UpdateMesh() { IsMeshDirty = false; }
    }

    public class Tilemap : STETilemap { }
}
