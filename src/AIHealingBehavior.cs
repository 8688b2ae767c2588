using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

/// <summary>
/// AIHealingBehavior
/// Handles healing behaviors for the AI.
/// </summary>
public class AIHealingBehavior : AIBehavior
{
    public int OffensiveRate = 50;
    public int HitpointWeight = 50;
    public int CostWeight = 50;
    public int MaxCost;

    public AIHealingBehavior()
	{
	}

	[XmlIgnore]
	public override string TypeName
	{
		get
		{
			return "Healing";
		}
	}

	public override AIAction Apply()
	{
		var healers = AIBehaviorTree.Current.Player.Creatures.Where(c => c.Type == UnitType.Healer).ToList();
		
		if (healers.Count == 0)
		{
			return null;
		}
        
        // OffensiveRate is a percentage: 50 picks offensive healing about half the time.
        return UnityEngine.Random.Range (0, 100) < OffensiveRate ? FindOffensiveHealing(healers) : FindDefensiveHealing(healers);
    }

	/// <summary>
    /// Finds the offensive healing.
	/// 
	/// The Offensive healing reviews all player creatures and orders them in term of their current hitpoint.
    /// </summary>
	/// <returns>The offensive healing.</returns>
	/// <param name="healers">Healers.</param>
	private AIAction FindOffensiveHealing(IEnumerable<Creature> healers)
	{
		// Sorted by hitpoints descending, so the first entry holds the highest hitpoints and
		// serves as the scale for weights.
		var playerCreatures = AIBehaviorTree.Current.PlayerCreatures.OrderByDescending(c => c.Hitpoints).ToList();
		var actions = new List<AIAction>();
		var healthyCreatureHitpoints = playerCreatures.Count != 0 ? playerCreatures[0].Hitpoints : 0;
		var playerPower = AIBehaviorTree.Current.Player.Power;
        
		foreach (var healer in healers)
		{
			var healerNodeMinDmg = GetTileNodeMinDamage(healer.Node);
            
			foreach(var targetCreature in playerCreatures)
			{
				// Healing is issued as an attack action, so CanAttack decides which allies a
				// healer can reach.
				if(targetCreature == healer || !healer.CanAttack(targetCreature))
				{
					continue;
				}

				var node = healer.GetAttackFromNode(targetCreature.Node);

				if (node == null)
				{
					continue;
				}

				int dmgCost = healer.GetAttackCost(node, targetCreature.Node);

				// MaxCost of 0 or less disables the cap; the cost must also fit in the player's
				// remaining power.
				if((MaxCost > 0 && dmgCost > MaxCost) || dmgCost > playerPower)
				{
					continue;
				}

				var nodeMinDmg = GetTileNodeMinDamage(node);
				// Skips a spot where the minimum incoming damage would kill the healer, unless its
				// current spot is at least as dangerous.
				if(nodeMinDmg >= healer.Hitpoints && healerNodeMinDmg < nodeMinDmg)
				{
                    continue;
                }

				var action = new AIAttackAction(targetCreature);
                action.Cost = dmgCost;
				// Favours healthier targets: 20 of 40 hitpoints at weight 50 gives 25. If the best
				// hitpoints are 0 the float division gives NaN or infinity before the int cast.
				action.Weight = (int)((float)targetCreature.Hitpoints / healthyCreatureHitpoints * HitpointWeight);
				// Cheaper actions score higher: cost 2 at weight 50 adds 40; costs above 10
				// subtract.
				action.Weight += (int)((1f - dmgCost / 10f) * CostWeight);
				action.AddCreature(healer, node);
				actions.Add(action);
			}
		}

		if(actions.Count == 0)
        {
            return null;
        }

        return actions.Count != 0 ? actions.OrderByDescending(a => a.Weight).FirstOrDefault() : null;
	}

	/// <summary>
	/// Finds the defensive healing.
	/// defensive healing is the same as the offensive healing, but it looks for the creatures with the lowest hitpoints instead
	/// </summary>
	/// <returns>The defensive healing.</returns>
	/// <param name="healers">Healers.</param>
	private AIAction FindDefensiveHealing(IEnumerable<Creature> healers)
    {
        // Sorted ascending, so the last entry holds the highest hitpoints and serves as the scale.
        var playerCreatures = AIBehaviorTree.Current.PlayerCreatures.OrderBy(c => c.Hitpoints).ToList();
		var actions = new List<AIAction>();
        var maxHitpoints = playerCreatures.Count != 0 ? playerCreatures[playerCreatures.Count - 1].Hitpoints : 0;
		var playerPower = AIBehaviorTree.Current.Player.Power;
        
        foreach (var healer in healers)
		{
			var healerNodeMinDmg = GetTileNodeMinDamage(healer.Node);
            
			foreach (var tc in playerCreatures)
			{
				if (tc == healer || !healer.CanAttack(tc))
				{
					continue;
				}

				var node = healer.GetAttackFromNode(tc.Node);

				if(node == null) continue;

				int dmgCost = healer.GetAttackCost(node, tc.Node);

				if((MaxCost > 0 && dmgCost > MaxCost) || dmgCost > playerPower)
				{
					continue;
				}

				var nodeMinDmg = GetTileNodeMinDamage(node);
				if (nodeMinDmg >= healer.Hitpoints && healerNodeMinDmg < nodeMinDmg)
                {
                    continue;
                }

                var a = new AIAttackAction(tc);
                a.Cost = dmgCost;
                // Weight grows as the target's hitpoints fall below the highest hitpoints; the
                // healthiest creature itself scores 0.
                a.Weight = (int)((1f - (float)tc.Hitpoints / maxHitpoints) * HitpointWeight);
                a.Weight += (int)((1f - dmgCost / 10f) * CostWeight);
                a.AddCreature(healer, node);
                actions.Add(a);
            }
        }

		if(actions.Count == 0)
        {
            return null;
        }

        return actions.Count != 0 ? actions.OrderByDescending(a => a.Weight).FirstOrDefault() : null;
    }
}
