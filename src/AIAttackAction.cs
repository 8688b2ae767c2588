using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// AI attack action: one or more creatures attack (a healer: heals) the target in the order they
/// were added, each from its given tile, moving there first when it is not there. It is valid while
/// the target lives and at least one of them can still do so; Apply skips those that no longer can
/// and waits (at most 10 real seconds each) for each attack to end.
/// </summary>
public class AIAttackAction : AIAction
{
    private readonly List<KeyValuePair<Creature, TileNode>> _attackers = new List<KeyValuePair<Creature, TileNode>>();

    public AIAttackAction(GameUnit target)
        : base(AIActionType.Attack)
    {
        Target = target;
    }

    public GameUnit Target { get; private set; }

    public void AddCreature(Creature creature, TileNode fromNode)
    {
        _attackers.Add(new KeyValuePair<Creature, TileNode>(creature, fromNode));
    }

    public override bool IsValid()
    {
        return Game.Controller != null && _attackers.Any(a => Game.Controller.CanAttackUnit(a.Key, Target, a.Value));
    }

    public override IEnumerator Apply()
    {
        foreach (var attacker in _attackers)
        {
            var creature = attacker.Key;
            if (!Game.Controller.AttackUnit(creature, Target, attacker.Value))
            {
                continue;
            }
            var time = Time.realtimeSinceStartup;
            while (creature != null && creature.IsAttacking && Time.realtimeSinceStartup - time < 10f)
            {
                yield return null;
            }
        }
    }
}
