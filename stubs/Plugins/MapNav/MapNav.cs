// Stands in for the MapNav grid asset (the game's fork): a rectangular board of TileNodes.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The board: nodesXCount columns by nodesYCount rows of TileNodes, created as children the first
/// time <see cref="nodes"/> is read. The array is row-major (Idx = column + row * nodesXCount);
/// the board lies flat (y is up): row r, column c stands at world position (c * TileSize, 0, r * TileSize),
/// so a row runs along x and a column along z.
/// </summary>
public class MapNav : MonoBehaviour
{
    public int nodesXCount = 5;
    public int nodesYCount = 9;
    public float TileSize = 1f;

    private TileNode[] _nodes;

    public TileNode[] nodes
    {
        get
        {
            if (_nodes == null)
            {
                CreateNodes();
            }
            return _nodes;
        }
    }

    /// <summary>The node at column x, row y, or null outside the board.</summary>
    public TileNode GetNode(int x, int y)
    {
        if (x < 0 || y < 0 || x >= nodesXCount || y >= nodesYCount)
        {
            return null;
        }
        return nodes[x + y * nodesXCount];
    }

    private void CreateNodes()
    {
        _nodes = new TileNode[nodesXCount * nodesYCount];
        for (int i = 0; i < _nodes.Length; i++)
        {
            var go = new GameObject("Tile " + i);
            go.transform.parent = transform;
            go.transform.position = new Vector3((i % nodesXCount) * TileSize, 0f, (i / nodesXCount) * TileSize);
            go.AddComponent<Collider>();
            var node = go.AddComponent<TileNode>();
            node.Init(this, i);
            _nodes[i] = node;
        }
    }
}
