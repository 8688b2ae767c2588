// Stands in for the MapNav grid asset's NaviUnit (the game's fork): a unit that stands on a TileNode.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A unit on the board. Paths are found breadth-first over the tiles a unit may enter
/// (<see cref="CanEnter"/>) through the steps it may take (<see cref="GetSteps"/>); by default
/// any of the eight neighbours that is no obstacle and holds no other unit.
/// </summary>
public class NaviUnit : MonoBehaviour
{
    public enum UnitEvent { OnDestroy }
    public delegate void UnitEventDelegate(NaviUnit unit, UnitEvent eventCode);

    protected UnitEventDelegate OnUnitEvent;

    public TileNode Node { get; set; }

    /// <summary>
    /// Creates a copy of unitFab on node, linked with it; null when the prefab holds no NaviUnit or
    /// the node is missing or taken.
    /// </summary>
    public static NaviUnit SpawnUnit(GameObject unitFab, MapNav mapnav, TileNode node)
    {
        if (unitFab == null || node == null || node.Units.Any())
        {
            return null;
        }
        var go = Instantiate(unitFab, node.transform.position, Quaternion.identity) as GameObject;
        var unit = go != null ? go.GetComponent<NaviUnit>() : null;
        if (unit != null)
        {
            unit.LinkWith(node);
        }
        return unit;
    }

    public virtual void Init(UnitEventDelegate callback)
    {
        OnUnitEvent = callback;
    }

    /// <summary>Leaves the current node and stands on targetNode (placed at its position).</summary>
    public void LinkWith(TileNode targetNode)
    {
        if (Node != null)
        {
            Node.Units.Remove(this);
        }
        Node = targetNode;
        if (Node != null)
        {
            Node.Units.Add(this);
            transform.position = Node.transform.position;
        }
    }

    /// <summary>The tiles from the next step up to targetNode, or null when it cannot be reached.</summary>
    public List<TileNode> GetPathTo(TileNode targetNode)
    {
        var parents = new Dictionary<TileNode, TileNode>();
        var steps = Search(int.MaxValue, parents);
        if (targetNode == null || !steps.ContainsKey(targetNode))
        {
            return null;
        }
        var path = new List<TileNode>();
        for (var n = targetNode; n != Node; n = parents[n])
        {
            path.Insert(0, n);
        }
        return path;
    }

    /// <summary>Breadth-first search from Node: the steps to every tile reachable within maxSteps.</summary>
    protected Dictionary<TileNode, int> Search(int maxSteps, Dictionary<TileNode, TileNode> parents = null)
    {
        var steps = new Dictionary<TileNode, int>();
        if (Node == null)
        {
            return steps;
        }
        var queue = new Queue<TileNode>();
        steps[Node] = 0;
        queue.Enqueue(Node);
        while (queue.Count > 0)
        {
            var node = queue.Dequeue();
            if (steps[node] >= maxSteps)
            {
                continue;
            }
            foreach (var next in GetSteps(node))
            {
                if (next == null || steps.ContainsKey(next) || !CanEnter(next))
                {
                    continue;
                }
                steps[next] = steps[node] + 1;
                if (parents != null)
                {
                    parents[next] = node;
                }
                queue.Enqueue(next);
            }
        }
        return steps;
    }

    protected virtual IEnumerable<TileNode> GetSteps(TileNode from)
    {
        for (int dx = -1; dx <= 1; dx++)
        {
            for (int dy = -1; dy <= 1; dy++)
            {
                if (dx != 0 || dy != 0)
                {
                    yield return from.GetNeighbour(dx, dy);
                }
            }
        }
    }

    protected virtual bool CanEnter(TileNode node)
    {
        return node.TileTypesMask != TileNode.TileTypes.Obstacle && node.Units.All(u => u == this);
    }
}
