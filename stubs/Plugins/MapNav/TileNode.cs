// Stands in for the MapNav grid asset's TileNode (the game's fork); the game's own members are in
// src/TileNode.cs.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One tile of the board: its index, type mask and the units standing on it.
/// Range is counted in king steps (the eight neighbours are one step away).
/// </summary>
public partial class TileNode : MonoBehaviour
{
    public enum TileTypes { Normal = 0x1, Obstacle = 0x8 }

    private TileTypes _tileTypesMask = TileTypes.Normal;
    private readonly List<NaviUnit> _units = new List<NaviUnit>();

    public MapNav Map { get; private set; }
    public int Idx { get; private set; }
    public int X { get { return Idx % Map.nodesXCount; } }
    public int Y { get { return Idx / Map.nodesXCount; } }

    public TileTypes TileTypesMask
    {
        get { return _tileTypesMask; }
        set { _tileTypesMask = value; }
    }

    public List<NaviUnit> Units { get { return _units; } }

    /// <summary>Shows or hides the tile (its GameObject).</summary>
    public void Show(bool doShow)
    {
        gameObject.SetActive(doShow);
    }

    /// <summary>The neighbour dx columns and dy rows away, or null off the board.</summary>
    public TileNode GetNeighbour(int dx, int dy)
    {
        return Map.GetNode(X + dx, Y + dy);
    }

    /// <summary>Steps between two tiles (king moves).</summary>
    public int DistanceTo(TileNode other)
    {
        return Mathf.Max(System.Math.Abs(X - other.X), System.Math.Abs(Y - other.Y));
    }

    /// <summary>Every other tile within radius steps that holds a unit.</summary>
    public IEnumerable<TileNode> GetAllInRangeWithUnits(int radius)
    {
        return Map.nodes.Where(n => n != this && n.Units.Any() && DistanceTo(n) <= radius).ToList();
    }

    internal void Init(MapNav map, int idx)
    {
        Map = map;
        Idx = idx;
    }
}
