using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Base of the computer player's behaviours. A behaviour returns the action it rates best, or
/// null; the behaviour tree asks it only while all of its Conditions are set. The public fields
/// of the subclasses are their settings, read from the behaviour data.
///
/// The static members are the AI's view of the board, taken from the running behaviour tree
/// (AIBehaviorTree.Current) whenever they are read, and its estimates of the enemy's next turn by
/// the battle's rules (Creature, Rune, GameController.EndTurn):
/// - GetTileNodeDamage is the damage of the enemy creatures (healers aside) that have a tile to
///   attack the node from (Creature.GetAttackFromNode), strongest first and as many as the enemy's
///   power pays for at their attack costs, each counted by priority (Low its minimum, Medium the
///   midpoint, High its maximum damage), plus the node's environment damage;
///   GetTileNodeMinDamage is the same at Low;
/// - GetTileNodeEnvironmentDamage is what a unit standing on the node takes at the end of its
///   turn: the value of a damage rune lying there plus the passive area damage of the enemy
///   creatures around it;
/// - GetMoveDamage is what the move itself costs the creature: a damage rune lying on the node
///   strikes it on arrival (the tiles passed on the way do nothing);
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
        int power = Enemy != null ? Enemy.Power : 0;
        foreach (var enemy in EnemyCreatures.Where(c => c.Type != UnitType.Healer).OrderByDescending(c => GetDamage(c, priority)))
        {
            var from = enemy.GetAttackFromNode(node);
            if (from != null && enemy.GetAttackCost(from, node) <= power)
            {
                power -= enemy.GetAttackCost(from, node);
                damage += GetDamage(enemy, priority);
            }
        }
        return damage;
    }

    public static int GetTileNodeMinDamage(TileNode node)
    {
        return GetTileNodeDamage(node, Priority.Low);
    }

    public static int GetTileNodeEnvironmentDamage(TileNode node)
    {
        return node.GetEndOfTurnDamage(Player);
    }

    public static int GetMoveDamage(Creature creature, TileNode node)
    {
        return node.RuneDamage;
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

    static int GetDamage(Creature creature, Priority priority)
    {
        return priority == Priority.Low ? creature.MinDamage :
               priority == Priority.High ? creature.MaxDamage : (creature.MinDamage + creature.MaxDamage) / 2;
    }

    #endregion
}
