/*
 * Searches for a tile path with A*: FindPath pops tiles from a priority queue ordered by cost so
 * far plus the engine's score, with ties going first to the lower score and then to the earlier
 * push. A tile is closed when first popped and never expanded again. Nodes are kept by coordinate
 * in allNode, so a cheaper route re-pushes the same node, and the older queue entry is skipped
 * when it comes out. On reaching the end, BuildPath follows the parent links back to the start.
 */
using System.Collections.Generic;

/// <summary>
/// A* search over an unbounded tile grid. A straight step costs 100 and a diagonal one 142, so a
/// shortest path also has the fewest steps; the engine's score is the estimate to the end.
/// </summary>
public static class CEPathFind
{
    // The grid has no bounds, so an unreachable end is given up after this many expanded tiles.
    public const int MAX_SEARCH_NODE = 10000;

    private const int STRAIGHT_COST = 100;
    private const int DIAGONAL_COST = 142;

    private static readonly int[,] STEPS =
    {
        { 1, 0 }, { -1, 0 }, { 0, 1 }, { 0, -1 },
        { 1, 1 }, { 1, -1 }, { -1, 1 }, { -1, -1 }
    };

    public static CEPathFindResult FindPath(int _startX, int _startY, int _endX, int _endY, CEPathFindBasic _engine)
    {
        var result = new CEPathFindResult();
        var start = new CEPathFindNode(_startX, _startY);
        var end = new CEPathFindNode(_endX, _endY);
        // Any other search type gets 4 neighbours, the straight rows at the top of STEPS.
        int stepNum = _engine.GetTileSerachType() == TILE_SERACH_TYPE.EIGHT_DIRECTION ? 8 : 4;

        var allNode = new Dictionary<CEIntVector2, CEPathFindNode>();
        var open = new PriorityQueue<CEPathFindNode, (int, int, int)>();
        int order = 0;
        allNode[new CEIntVector2(_startX, _startY)] = start;
        // The start is queued without asking the engine, so its own walkability is never checked.
        open.Enqueue(start, (0, 0, order++));

        int expandNum = 0;
        while (open.TryDequeue(out CEPathFindNode current, out _))
        {
            // An entry left behind when its node was re-pushed at a lower cost.
            if (current.isClosed)
                continue;
            if (current.x == _endX && current.y == _endY)
            {
                result.isHavePath = true;
                result.paths = BuildPath(current);
                return result;
            }
            current.isClosed = true;
            // Up to MAX_SEARCH_NODE tiles get their neighbours tried; the next one popped ends the
            // search with no path.
            if (++expandNum > MAX_SEARCH_NODE)
                break;

            for (int i = 0; i < stepNum; ++i)
            {
                int tileX = current.x + STEPS[i, 0];
                int tileY = current.y + STEPS[i, 1];
                var key = new CEIntVector2(tileX, tileY);
                CEPathFindNode node;
                if (allNode.TryGetValue(key, out node) && node.isClosed)
                    continue;

                bool isWalkable;
                int score;
                _engine.GetTileProperty(tileX, tileY, start, end, out isWalkable, out score);
                if (!isWalkable)
                    continue;

                // The first four STEPS rows are straight: two straight steps cost 200, one
                // diagonal 142.
                int g = current.g + (i < 4 ? STRAIGHT_COST : DIAGONAL_COST);
                if (node == null)
                {
                    node = new CEPathFindNode(tileX, tileY);
                    allNode[key] = node;
                }
                else if (g >= node.g)
                {
                    // A route that is no cheaper keeps the parent found first.
                    continue;
                }
                node.g = g;
                node.parent = current;
                // For example, g 142 and score 300 push the priority (442, 300, n).
                open.Enqueue(node, (g + score, score, order++));
            }
        }
        return result;
    }

    private static CEIntVector2[] BuildPath(CEPathFindNode _last)
    {
        var paths = new List<CEIntVector2>();
        // The start is closed on the first pop, and closed tiles are never given a parent, so the
        // walk stops there.
        for (var node = _last; node != null; node = node.parent)
        {
            paths.Add(new CEIntVector2(node.x, node.y));
        }
        paths.Reverse();
        return paths.ToArray();
    }
}
