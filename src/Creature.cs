using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A summoned creature and its rules on the board.
/// - Directions: MoveDirections, AttackDirections and AOEDirections are 8-bit masks; bits 0..7 are
///   North, NorthEast, East, SouthEast, South, SouthWest, West, NorthWest as the owner sees them:
///   North is forward (up the rows for side 1, down the rows for side 2), East is to its right.
/// - Acting: a creature acts once per turn of its owner (a move, or an attack that may begin with a
///   move) and is spent until its owner's turn ends (fresh during the enemy's turn, so the enemy's
///   estimates see its full reach).
/// - Moving: step by step in its MoveDirections over tiles that are no obstacle and hold no unit.
///   A move of n steps costs ceil(n * MoveCostMod * SpeedFactor), at least 1 (a Speed rune sets
///   SpeedFactor, 1 otherwise). MoveNodes are the tiles the owner's remaining power reaches.
/// - Attacking: along one of its AttackDirections up to AttackRange tiles, at the first unit on that
///   line. It costs ceil(AttackCostMod * distance), at least 1, plus the move to the tile it attacks
///   from. Damage is MinDamage..MaxDamage; with HasAOE every enemy unit on the target's AOEDirections
///   lines within AOERange also takes AOEDamage. A healer heals an allied creature by MinDamage..MaxDamage
///   instead of attacking an enemy.
/// - PassiveAreaDamage: dealt to every enemy unit on the eight tiles around it at the end of that
///   unit's owner's turn (GameController.EndTurn).
/// </summary>
public class Creature : GameUnit
{
    /// <summary>Seconds a creature takes for one step.</summary>
    public const float StepTime = 0.2f;

    private static readonly int[] StepX = { 0, 1, 1, 1, 0, -1, -1, -1 };
    private static readonly int[] StepY = { 1, 1, 0, -1, -1, -1, 0, 1 };

    public int RavenCost;
    public int MinDamage;
    public int MaxDamage;
    public int AttackRange = 1;
    public bool HasAOE;
    public int AOEDirections;
    public int AOEDamage;
    public int AOERange;
    public int MoveDirections;
    public int AttackDirections;
    public float MoveCostMod = 1f;
    public float AttackCostMod = 1f;
    public int PassiveAreaDamage;
    public TileNode.TileTypes OccupyTileLayers = TileNode.TileTypes.Normal;

    public bool IsSpent { get; internal set; }

    public bool IsMoving { get; internal set; }

    public bool IsAttacking { get; internal set; }

    /// <summary>The move cost factor a Speed rune sets (1 without one).</summary>
    public float SpeedFactor { get; internal set; } = 1f;

    /// <summary>The free tiles this creature can move to now (none when spent).</summary>
    public List<TileNode> MoveNodes
    {
        get
        {
            if (IsSpent || IsKilled || Owner == null || Node == null)
            {
                return new List<TileNode>();
            }
            return Reach(Owner.Power).Keys.Where(n => n != Node).ToList();
        }
    }

    public override void OnPlayerTurnEnded()
    {
        base.OnPlayerTurnEnded();
        IsSpent = false;
    }

    /// <summary>Whether the creature can attack (a healer: heal) the target this turn.</summary>
    public bool CanAttack(GameUnit target)
    {
        return IsValidTarget(target) && GetAttackFromNode(target.Node) != null;
    }

    /// <summary>Whether targetNode lies in its attack pattern from fromNode with nothing in between.</summary>
    public bool CanAttackFromNode(TileNode fromNode, TileNode targetNode)
    {
        if (fromNode == null || targetNode == null || fromNode == targetNode)
        {
            return false;
        }
        foreach (var d in GetDirections(AttackDirections))
        {
            var node = fromNode;
            for (int i = 1; i <= AttackRange; i++)
            {
                node = node.GetNeighbour(d[0], d[1]);
                if (node == targetNode)
                {
                    return true;
                }
                if (node == null || node.TileTypesMask == TileNode.TileTypes.Obstacle || node.Units.Any(u => u != this))
                {
                    break;
                }
            }
        }
        return false;
    }

    /// <summary>The cheapest tile (its own first) from which it can attack targetNode with the power left; null if none.</summary>
    public TileNode GetAttackFromNode(TileNode targetNode)
    {
        if (IsSpent || IsKilled || Owner == null || Node == null || targetNode == null)
        {
            return null;
        }
        TileNode best = null;
        int bestCost = int.MaxValue;
        foreach (var step in Reach(Owner.Power))
        {
            int cost = CostOfSteps(step.Value) + GetStrikeCost(step.Key, targetNode);
            if (cost <= Owner.Power && cost < bestCost && CanAttackFromNode(step.Key, targetNode))
            {
                best = step.Key;
                bestCost = cost;
            }
        }
        return best;
    }

    public int GetAttackCost(TileNode fromNode, TileNode targetNode)
    {
        int move = fromNode == Node ? 0 : GetMoveCost(fromNode);
        return move == int.MaxValue ? int.MaxValue : move + GetStrikeCost(fromNode, targetNode);
    }

    public int GetAttackCost(GameUnit target)
    {
        if (target == null || target.Node == null || Node == null)
        {
            return int.MaxValue;
        }
        return GetAttackCost(GetAttackFromNode(target.Node) ?? Node, target.Node);
    }

    /// <summary>The cost of moving to node, int.MaxValue when it cannot be reached.</summary>
    public int GetMoveCost(TileNode node)
    {
        int steps;
        return node != null && Search(int.MaxValue).TryGetValue(node, out steps) ? CostOfSteps(steps) : int.MaxValue;
    }

    /// <summary>The most steps a move can take with the given power.</summary>
    public int GetMoveRange(int power)
    {
        int max = Node != null ? Node.Map.nodes.Length : 0;
        int steps = 0;
        while (steps < max && CostOfSteps(steps + 1) <= power)
        {
            steps++;
        }
        return steps;
    }

    /// <summary>
    /// nodeMovement: the free tiles reachable with power; availableNodes: the tiles holding a unit it
    /// could attack (or heal) with power, from where it stands or after such a move.
    /// </summary>
    public void GetNodes(out List<TileNode> nodeMovement, out List<TileNode> availableNodes, int power)
    {
        var reach = Reach(power);
        nodeMovement = reach.Keys.Where(n => n != Node).ToList();
        availableNodes = new List<TileNode>();
        if (Node == null)
        {
            return;
        }
        foreach (var target in Node.Map.nodes)
        {
            if (IsValidTarget(target.Units.FirstOrDefault() as GameUnit) && reach.Any(s => CostOfSteps(s.Value) + GetStrikeCost(s.Key, target) <= power && CanAttackFromNode(s.Key, target)))
            {
                availableNodes.Add(target);
            }
        }
    }

    /// <summary>The tiles an area attack on targetNode also hits.</summary>
    public List<TileNode> GetAreaNodes(TileNode targetNode)
    {
        var nodes = new List<TileNode>();
        foreach (var d in GetDirections(AOEDirections))
        {
            var node = targetNode;
            for (int i = 1; i <= AOERange && node != null; i++)
            {
                node = node.GetNeighbour(d[0], d[1]);
                if (node != null)
                {
                    nodes.Add(node);
                }
            }
        }
        return nodes;
    }

    /// <summary>Walks the path step by step (already linked with its last tile), facing each step.</summary>
    internal IEnumerator Walk(List<TileNode> path)
    {
        var from = transform.position;
        foreach (var node in path)
        {
            var to = node.transform.position;
            LookAt(node.transform, StepTime / 2f);
            for (float t = 0f; t < StepTime; t += Time.deltaTime)
            {
                transform.position = from + (to - from) * (t / StepTime);
                yield return null;
            }
            transform.position = from = to;
        }
        ResetRotation(StepTime, 0f);
    }

    protected override IEnumerable<TileNode> GetSteps(TileNode from)
    {
        foreach (var d in GetDirections(MoveDirections))
        {
            yield return from.GetNeighbour(d[0], d[1]);
        }
    }

    /// <summary>An enemy unit, or for a healer an allied creature other than itself, that still lives.</summary>
    internal bool IsValidTarget(GameUnit unit)
    {
        if (unit == null || unit == this || unit.IsKilled)
        {
            return false;
        }
        return Type == UnitType.Healer ? unit is Creature && unit.Owner == Owner : unit.Owner != Owner;
    }

    /// <summary>The reachable tiles (its own included) with the steps to each, within power.</summary>
    private Dictionary<TileNode, int> Reach(int power)
    {
        return Search(GetMoveRange(power)).Where(s => CostOfSteps(s.Value) <= power).ToDictionary(s => s.Key, s => s.Value);
    }

    private int CostOfSteps(int steps)
    {
        return steps == 0 ? 0 : Mathf.Max(1, (int)Math.Ceiling(steps * MoveCostMod * SpeedFactor - 0.001f));
    }

    private int GetStrikeCost(TileNode fromNode, TileNode targetNode)
    {
        return Mathf.Max(1, (int)Math.Ceiling(AttackCostMod * fromNode.DistanceTo(targetNode) - 0.001f));
    }

    /// <summary>The (column, row) step of each direction set in mask, turned for the owner's side.</summary>
    private IEnumerable<int[]> GetDirections(int mask)
    {
        int sign = Owner != null && Owner.PlayerSide == 2 ? -1 : 1;
        for (int i = 0; i < 8; i++)
        {
            if ((mask & (1 << i)) != 0)
            {
                yield return new[] { StepX[i] * sign, StepY[i] * sign };
            }
        }
    }
}
