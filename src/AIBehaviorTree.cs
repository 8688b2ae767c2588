using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The computer player's behaviour tree, read from a TextAsset such as
/// <code>
/// &lt;AIBehaviorTree&gt;
///   &lt;AIMovementBehavior Mode="MoveToResource" ResourceWeight="5"&gt;
///     &lt;AIRandomCondition SuccessFactor="50" /&gt;
///   &lt;/AIMovementBehavior&gt;
/// &lt;/AIBehaviorTree&gt;
/// </code>
/// Each child of the root is a behaviour named by its class, its settings as attributes and its
/// conditions as child elements named by their classes.
/// Apply runs one turn in passes. In each pass every behaviour whose conditions are all set
/// (isFirstPass true only in the first pass of the turn) offers its action, and a spawn action is
/// offered for each creature of the player's deck (the warlord's creatures when no deck is set)
/// that the power affords, on a random valid spawn node for it, and an attack for each creature
/// that can hit an enemy unit from where it stands (GetAttackActions). Of the valid actions the power can
/// pay for (a rune action only on a tile its rune may be cast on), summoning comes first (the kind
/// the player has fewest of on the board, weighted AIPlayer.MAX_WEIGHT less that number), then
/// the heaviest behaviour action; it is applied and the next pass begins, until no action is left
/// or MAX_ACTIONS were applied (so an action that changes nothing cannot hold the turn).
/// </summary>
public class AIBehaviorTree
{
    const int MAX_ACTIONS = 30;

    static readonly Type[] BehaviorTypes = { typeof(AIMovementBehavior), typeof(AIHealingBehavior), typeof(AIRuneBehavior) };
    static readonly Type[] ConditionTypes = { typeof(AIDamageCondition), typeof(AIDefendStrongholdCondition), typeof(AIRandomCondition), typeof(AIRavenpowerCondition), typeof(AIRuneCondition) };
    static Dictionary<Type, XmlSerializer> _serializers;

    readonly List<AIBehavior> _behaviors = new List<AIBehavior>();

    public AIBehaviorTree(TextAsset behaviorData)
    {
        var root = new XmlDocument();
        root.LoadXml(behaviorData.text);
        foreach (var element in root.DocumentElement.ChildNodes.OfType<XmlElement>())
        {
            var type = BehaviorTypes.FirstOrDefault(t => t.Name == element.Name);
            if (type == null)
            {
                Debug.LogError("Unknown AI behavior: " + element.Name);
                continue;
            }
            _behaviors.Add((AIBehavior)Serializer(type).Deserialize(new XmlNodeReader(element)));
        }
    }

    /// <summary>
    /// The tree whose turn is running, or last ran.
    /// </summary>
    public static AIBehaviorTree Current { get; private set; }

    public GamePlayer Player { get; set; }

    public GamePlayer Enemy { get; set; }

    public List<Creature> PlayerCreatures
    {
        get { return Player.Creatures; }
    }

    public List<Creature> EnemyCreatures
    {
        get { return Enemy.Creatures; }
    }

    public IEnumerator Apply()
    {
        Current = this;
        bool isFirstPass = true;
        for (int i = 0; i < MAX_ACTIONS; i++)
        {
            var actions = GetSpawnActions();
            actions.AddRange(GetAttackActions());
            foreach (var behavior in _behaviors)
            {
                if (behavior.Conditions.All(c => c.IsSet(isFirstPass)))
                {
                    var action = behavior.Apply();
                    if (action != null)
                    {
                        actions.Add(action);
                    }
                }
            }
            isFirstPass = false;

            var best = actions.Where(a => a.Cost <= Player.Power && a.IsValid() && !(a is AIRuneAction rune && !rune.Rune.IsValidCastNode(rune.Target))).OrderByDescending(a => a.Type == AIActionType.Spawn).ThenByDescending(a => a.Weight).FirstOrDefault();
            if (best == null)
            {
                yield break;
            }
            yield return best.Apply();
        }
    }

    List<AIAction> GetSpawnActions()
    {
        var actions = new List<AIAction>();
        var deck = Player.CreatureDeck ?? (Player.Warlord != null ? Player.Warlord.Creatures : new List<Creature>());
        foreach (var creature in deck.Where(c => c != null && c.RavenCost <= Player.Power).Distinct())
        {
            var nodes = Player.GetValidSpawnNodes(creature);
            if (nodes.Count == 0)
            {
                continue;
            }
            actions.Add(new AISpawnAction
            {
                Player = Player,
                Creature = creature,
                SpawnNode = nodes[UnityEngine.Random.Range(0, nodes.Count)],
                Cost = creature.RavenCost,
                Weight = AIPlayer.MAX_WEIGHT - Player.Creatures.Count(c => c.Type == creature.Type)
            });
        }
        return actions;
    }

    /// <summary>
    /// An attack for each fresh creature (healers aside) on the enemy unit with the fewest hit points
    /// that it can hit from where it stands, weighted AIPlayer.MAX_WEIGHT plus its MinDamage.
    /// </summary>
    List<AIAction> GetAttackActions()
    {
        var actions = new List<AIAction>();
        foreach (var creature in PlayerCreatures.Where(c => c.Type != UnitType.Healer && !c.IsSpent))
        {
            var target = Enemy.Units.Where(u => creature.CanAttack(u) && creature.CanAttackFromNode(creature.Node, u.Node)).OrderBy(u => u.Hitpoints).FirstOrDefault();
            if (target == null)
            {
                continue;
            }
            var action = new AIAttackAction(target) { Cost = creature.GetAttackCost(creature.Node, target.Node), Weight = AIPlayer.MAX_WEIGHT + creature.MinDamage };
            action.AddCreature(creature, creature.Node);
            actions.Add(action);
        }
        return actions;
    }

    /// <summary>
    /// One serializer a behaviour type: its value fields and those of the conditions are
    /// attributes, the conditions are child elements named by their classes.
    /// </summary>
    static XmlSerializer Serializer(Type type)
    {
        if (_serializers == null)
        {
            var overrides = new XmlAttributeOverrides();
            foreach (var t in BehaviorTypes.Concat(ConditionTypes).Concat(new[] { typeof(AIBehavior) }))
            {
                foreach (var field in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (field.FieldType.IsPrimitive || field.FieldType.IsEnum)
                    {
                        overrides.Add(t, field.Name, new XmlAttributes { XmlAttribute = new XmlAttributeAttribute() });
                    }
                }
            }
            var conditions = new XmlAttributes();
            foreach (var t in ConditionTypes)
            {
                conditions.XmlElements.Add(new XmlElementAttribute(t));
            }
            overrides.Add(typeof(AIBehavior), "Conditions", conditions);
            _serializers = BehaviorTypes.ToDictionary(t => t, t => new XmlSerializer(t, overrides));
        }
        return _serializers[type];
    }
}
