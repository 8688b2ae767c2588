using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

/// <summary>
/// Base of the computer player's behaviours. A behaviour returns the action it rates best, or
/// null; the behaviour tree asks it only while all of its Conditions are set. The public fields
/// of the subclasses are their settings, read from the behaviour data.
///
/// The static members are the AI's view of the board, taken from the running behaviour tree
/// (AIBehaviorTree.Current) whenever they are read, and its estimates of the enemy's next turn:
/// - an enemy creature other than a healer threatens a node it can attack from where it stands
///   or from one of its move nodes;
/// - GetTileNodeDamage sums the damage of every enemy threatening the node, counted by priority
///   (Low the minimum, Medium the midpoint, High the maximum damage), plus the node's
///   environment damage; GetTileNodeMinDamage is the same at Low;
/// - GetTileNodeEnvironmentDamage is the value of a damage rune lying on the node plus the
///   passive area damage of the enemy creatures next to it;
/// - GetMoveDamage is the environment damage of the nodes a creature passes on its path to a
///   node, its start and the node itself left out;
/// - IsSureDeath holds when the minimum damage on a unit's node reaches its hitpoints;
/// - GetCreatureMinAttackPower is a creature's minimum damage (healers none); against a target it
///   also gives the maximum, both 0 while the target is shielded.
/// </summary>
public abstract class AIBehavior
{
    public List<AIBehaviorCondition> Conditions = new List<AIBehaviorCondition>();

    public abstract string TypeName { get; }

    public abstract AIAction Apply();

    #region The AI's view of the board

    public static GamePlayer Player
    {
        get { return AIBehaviorTree.Current != null ? AIBehaviorTree.Current.Player : null; }
    }

    static GamePlayer Enemy
    {
        get { return AIBehaviorTree.Current != null ? AIBehaviorTree.Current.Enemy : null; }
    }

    public static int RavenPower
    {
        get { return Player != null ? Player.Power : 0; }
    }

    public static List<Creature> Creatures
    {
        get { return Player != null ? Player.Creatures : new List<Creature>(); }
    }

    public static List<Creature> EnemyCreatures
    {
        get { return Enemy != null ? Enemy.Creatures : new List<Creature>(); }
    }

    public static List<GameUnit> Units
    {
        get { return Player != null ? Player.Units.ToList() : new List<GameUnit>(); }
    }

    public static List<GameUnit> EnemyUnits
    {
        get { return Enemy != null ? Enemy.Units.ToList() : new List<GameUnit>(); }
    }

    #endregion

    #region Damage estimates

    public static int GetTileNodeDamage(TileNode node, Priority priority)
    {
        int damage = GetTileNodeEnvironmentDamage(node);
        foreach (var enemy in EnemyCreatures)
        {
            if (enemy.Type == UnitType.Healer || !Threatens(enemy, node))
            {
                continue;
            }
            damage += priority == Priority.Low ? enemy.MinDamage :
                      priority == Priority.High ? enemy.MaxDamage : (enemy.MinDamage + enemy.MaxDamage) / 2;
        }
        return damage;
    }

    public static int GetTileNodeMinDamage(TileNode node)
    {
        return GetTileNodeDamage(node, Priority.Low);
    }

    public static int GetTileNodeEnvironmentDamage(TileNode node)
    {
        int damage = 0;
        if (node.RuneEffect != null && node.RuneEffect.Rune != null && node.RuneEffect.Rune.RuneType == Rune.Type.Damage)
        {
            damage += node.RuneEffect.Rune.Value;
        }
        foreach (var n in node.GetAllInRangeWithUnits(1))
        {
            var enemy = n.Units.FirstOrDefault() as Creature;
            if (n != node && enemy != null && enemy.Owner != Player)
            {
                damage += enemy.PassiveAreaDamage;
            }
        }
        return damage;
    }

    public static int GetMoveDamage(Creature creature, TileNode node)
    {
        var path = creature.GetPathTo(node);
        if (path == null)
        {
            return 0;
        }
        return path.Where(n => n != creature.Node && n != node).Sum(n => GetTileNodeEnvironmentDamage(n));
    }

    public static bool IsSureDeath(GameUnit unit)
    {
        return GetTileNodeMinDamage(unit.Node) >= unit.Hitpoints;
    }

    public static int GetCreatureMinAttackPower(Creature creature)
    {
        return creature.Type == UnitType.Healer ? 0 : creature.MinDamage;
    }

    public static int GetCreatureMinAttackPower(Creature creature, GameUnit target, out int maxAttackPower, out int minAttackPower)
    {
        bool hits = creature.Type != UnitType.Healer && !target.IsShielded;
        maxAttackPower = hits ? creature.MaxDamage : 0;
        minAttackPower = hits ? creature.MinDamage : 0;
        return minAttackPower;
    }

    static bool Threatens(Creature enemy, TileNode node)
    {
        return enemy.Node != null && (enemy.CanAttackFromNode(enemy.Node, node) || enemy.MoveNodes.Any(n => enemy.CanAttackFromNode(n, node)));
    }

    #endregion
}
