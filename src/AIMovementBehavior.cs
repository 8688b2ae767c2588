/*
 * Picks one movement (or fallback attack) for the AI player's creatures each time Apply is called.
 * Apply proposes nothing without power, then dispatches on Mode to the sure-death, stronghold or
 * resource search; Default falls through to a random choice between the offensive and defensive
 * searches. Each search builds weighted candidate actions per unspent creature and returns the
 * highest weight, or null when none remain. Occupied target nodes are always skipped, and MaxCost
 * and MaxMoveDamage only filter when set above zero. FindOffensiveMove briefly moves a creature's
 * Node to score a candidate and must restore it before the next candidate.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

/// <summary>
/// AIMovementBehavior
/// Movement behavior contains a set of methods, which gives different nodes the AI can move to.
/// Furthermore it contains a offensive and a destensive method for handling new movements.
/// </summary>
public class AIMovementBehavior : AIBehavior 
{

    /// <summary>
    /// Passed to GetTileNodeDamage as the damage estimate setting; in FindResourceMove only High
    /// rejects nodes whose estimated damage is lethal.
    /// </summary>
    public Priority SurvivalRate;
    public int ResourceWeight;
    /// <summary>
    /// Zero or less disables this limit, since every check tests MaxMoveDamage &gt; 0 first.
    /// </summary>
    public int MaxMoveDamage;
	/// <summary>
	/// Zero or less disables this limit as well.
	/// </summary>
	public int MaxCost;
    /// <summary>
    /// Percent chance of the offensive search in Default mode; Random.Range(0, 100) yields 0 to 99,
    /// so 0 never picks it and 100 always does.
    /// </summary>
    public int OffensiveRate = 50;
	public MovementMode Mode;

    /// <summary>
    /// Scales the cost term in sure-death and resource weights: a free move adds 2, a move costing
    /// all of RavenPower adds 0.
    /// </summary>
    [XmlIgnore]
    public const int CostWeight = 2;

	public AIMovementBehavior()
	{
	}

	[XmlIgnore]
	public int SpawnIndexZ
	{
		get
		{
			// Row of the AI's own spawn side: 1 when the AI is Player1, otherwise 7, and 7 when no
			// tree is current; FindStrongholdMove uses it to tell which direction is forward.
			return AIBehaviorTree.Current != null ? (Game.Controller.Player1 == AIBehavior.Player ? 1 : 7) : 7;
		}
	}

	[XmlIgnore]
	public override string TypeName
	{
		get
		{
			return "Movement";
		}
	}

	/// <summary>
	/// Depending on the behavoir-mode of the AI, the movement can move the creatures to different nodes.
	/// </summary>
	/// <returns>The apply.</returns>
	public override AIAction Apply ()
	{
		if(AIBehaviorTree.Current.Player.Power <= 0)
		{
			return null;
		}
	
		switch (Mode) {
		   case MovementMode.MoveAwayFromSureDeath:
			return FindSureDeathMove ();
		   case MovementMode.MoveTowardsEnemyStronghold:
			return FindStrongholdMove ();
		   case MovementMode.MoveToResource:
			return FindResourceMove ();
		}

		// Reached for Default, the one mode the switch does not return for.
		return UnityEngine.Random.Range (0, 100) < OffensiveRate ? FindOffensiveMove() : FindDefensiveMove();
	}

	private AIAction FindOffensiveMove()
	{
		var creatures = AIBehavior.Creatures.Where(c => !c.IsSpent).ToList();

		if(creatures.Count == 0) return null;

		var actions = new List<AIAction>();
		foreach (var creature in creatures)
		{
			//Healers are not to interact in the movement sequence,
			//the healing-behavior do this
			if (creature.Type == UnitType.Healer)
			{
				continue;
			}

			var orgNode = creature.Node;
			var orgDamage = AIBehavior.GetTileNodeDamage(orgNode, SurvivalRate);
			// When staying is lethal, every candidate of this creature gets +10 so escaping moves
			// outrank other creatures' moves.
			bool isSureDeath = orgDamage >= creature.Hitpoints;

			foreach (var node in creature.MoveNodes)
			{
				if (node.IsOccupied)
                {
                    continue;
                }

                var nodeDmg = AIBehavior.GetTileNodeDamage(node, SurvivalRate);
                var nodeCost = creature.GetMoveCost(node);

				// Rejects lethal nodes, nodes over the cost limit and nodes carrying a rune
				// effect.
				if( nodeDmg >= creature.Hitpoints || 
					(MaxCost > 0 && nodeCost > MaxCost) || 
					node.RuneEffect != null 
				)
                {
                    continue;
                }

				if (MaxMoveDamage > 0 && AIBehavior.GetMoveDamage(creature, node) > MaxMoveDamage)
				{
                    continue;
                }

				// The creature is placed on the candidate node temporarily so GetNodes computes
				// reach from there; it is restored at once for the next candidate.
				creature.Node = node;
				List<TileNode> nodeMovement;
				List<TileNode> availableNodes;
				creature.GetNodes(out nodeMovement, out availableNodes, AIBehavior.Player.MaxPower);
				creature.Node = orgNode;

				// Counts enemy-owned units reachable from the candidate node; e.g. 2 enemies, an
				// open resource with ResourceWeight 5 and sure death give 2 + 5 + 10 = 17.
				var fights = 0;
				foreach (var n in availableNodes)
                {
					var unit = n.Units.FirstOrDefault() as GameUnit;
                    if (unit == null || unit.Owner == AIBehavior.Player)
                    {
                        continue;
                    }
					fights++;
                }

				var action = new AIMoveAction() { Creature = creature, Target = node, Cost = nodeCost };
				action.Weight = fights + (IsOpenResourceNode(node) ? ResourceWeight : 0);
				action.Weight += (isSureDeath ? 10 : 0);

				actions.Add(action);
			}

			creature.Node = orgNode;
		}

		return actions.Count != 0 ? actions.OrderByDescending(a => a.Weight).First() : null;
	}

	private AIAction FindDefensiveMove()
	{
		var creatures = AIBehavior.Creatures.Where(c => !c.IsSpent).ToList();

		if(creatures.Count == 0) return null;

		var actions = new List<AIAction>();
		foreach (var creature in creatures)
		{
			// Unlike the offensive search, healers are not skipped here.
			var orgDamageOnNode = AIBehavior.GetTileNodeDamage(creature.Node, this.SurvivalRate);
			bool isSureDeath = orgDamageOnNode >= creature.Hitpoints;

			foreach (var node in creature.MoveNodes)
			{
				if (node.IsOccupied)
                {
                    continue;
                }

                var nodeDmg = AIBehavior.GetTileNodeDamage(node, this.SurvivalRate);
				// Damage taken on the way is added, so both the lethal check and the safety weight
				// include it.
				nodeDmg += AIBehavior.GetMoveDamage(creature, node);
				var nodeCost = creature.GetMoveCost(node);
				if (nodeDmg >= creature.Hitpoints || (MaxCost > 0 && nodeCost > MaxCost) || node.RuneEffect != null)
				{
                    continue;
                }

				if (MaxMoveDamage > 0 && AIBehavior.GetMoveDamage(creature, node) > MaxMoveDamage)
				{
                    continue;
                }

				// Counts adjacent enemy creatures able to attack the current node; each adds 10 to
				// every candidate of this creature, pushing threatened creatures to move first.
				int cntSufferFromAttack = 0;
				var nodeAtSelf = creature.Node.GetAllInRangeWithUnits(1); //nodes to self with units
				foreach (var n in nodeAtSelf)
				{
					var unit = n.Units.FirstOrDefault() as Creature;
					if (unit == null || unit.Owner == AIBehavior.Player || !unit.CanAttackFromNode(unit.Node, creature.Node))
					{
                        continue;
                    }
					cntSufferFromAttack++;
				}

				var action = new AIMoveAction() { Creature = creature, Target = node, Cost = nodeCost };
				action.Weight = IsOpenResourceNode(node) ? ResourceWeight : 0;
                // Leaving a resource tile costs ResourceWeight, offsetting the gain of taking
                // another one.
                action.Weight -= creature.Node.IsResourceTile() ? ResourceWeight : 0;
				action.Weight += (isSureDeath ? 10 : 0);
				action.Weight += cntSufferFromAttack * 10;
				// Safety term from 0 to 10: nodeDmg 2 and current damage 6 give (1 - 2/8) * 10 =
				// 7.5, truncated to 7; Max(1, ...) avoids dividing by zero when both are 0, which
				// scores 10.
				action.Weight += (int)((1f - (float)nodeDmg / Mathf.Max(1, nodeDmg + orgDamageOnNode)) * 10);


				actions.Add(action);
			}
		}

		return actions.Count != 0 ? actions.OrderByDescending(a => a.Weight).First() : null;
	}

	private AIAction FindSureDeathMove()
	{
		var actions = new List<AIAction>();

        var creatures = AIBehavior.Creatures.Where(c => !c.IsSpent).ToList();
        
		foreach (var creature in creatures)
		{
			var creatureNode = creature.Node;
			// Only creatures standing on a rune effect can be in sure death here.
			if(creatureNode.RuneEffect == null || creatureNode.RuneEffect.Rune == null)
			{
                continue;
            }

			// The rune's value plus the passive area damage of adjacent enemy creatures; the
			// creature is only treated as doomed when this sum reaches its hitpoints.
			var runeDamage = creatureNode.RuneEffect.Rune.Value;
			foreach (var nearNode in creatureNode.GetAllInRangeWithUnits(1))
			{
				var nearCreature = nearNode.Units.FirstOrDefault() as Creature;
				if (nearCreature == null || nearCreature.Owner == AIBehavior.Player || nearCreature.PassiveAreaDamage == 0)
				{
                    continue;
                }

				runeDamage += nearCreature.PassiveAreaDamage;
			}

			if(runeDamage < creature.Hitpoints)
			{
                continue;
            }

			TileNode escapeNode = null;
			int min = int.MaxValue;
			int escapeCost = 0;
			foreach(var node in creature.MoveNodes)
			{
				if(node.IsOccupied)
                {
                    continue;
                }
                int nodeCost = creature.GetMoveCost(node);
				if((MaxCost > 0 && nodeCost > MaxCost) || nodeCost > AIBehavior.RavenPower)
				{
                    continue;
                }
				var nodeMin = AIBehavior.GetTileNodeMinDamage(node);
				nodeMin += AIBehavior.GetMoveDamage(creature, node);
				// Keeps the node with the lowest minimum plus move damage, breaking ties by the
				// cheaper move cost.
				if (nodeMin < min || (nodeMin == min && nodeCost < escapeCost))
				{
					min = nodeMin;
					escapeNode = node;
					escapeCost = nodeCost;
				}
			}

			// With no usable escape, the creature attacks the first enemy unit it can reach from
			// where it stands, weighted 10; break keeps one attack per creature.
			if(escapeNode == null)
			{
				foreach(var u in AIBehavior.EnemyUnits)
				{
					if(!creature.CanAttackFromNode(creature.Node, u.Node))
					{
                        continue;
                    }
					var action = new AIAttackAction(u);
					action.AddCreature(creature, creature.Node);
					action.Weight = 10;
					actions.Add(action);
					break;
				}
			}
			else
			{

				var action = new AIMoveAction();
				action.Target = escapeNode;
				action.Creature = creature;
                action.Cost = escapeCost;
				// E.g. escapeCost 3 with RavenPower 6 gives (1 - 0.5) * 2 = 1.
				action.Weight = (int)((1 - ((float)escapeCost / AIBehavior.RavenPower)) * CostWeight);
				action.Weight += IsOpenResourceNode(escapeNode) ? ResourceWeight : 0;
				actions.Add(action);
			}
		}

		return actions.Count != 0 ? actions.OrderByDescending(a => a.Weight).FirstOrDefault() : null;
	}

	private AIAction FindStrongholdMove()
	{
		var actions = new List<AIAction>();
		// Healers are left out, as in the offensive search.
		var myCreatures = AIBehavior.Creatures.Where(c => !c.IsSpent && c.Type != UnitType.Healer);
		
		foreach (var creature in myCreatures)
		{
			var creatureZIndex = GetNodeZIndex(creature.Node);			
			foreach (var moveNode in creature.MoveNodes)
			{
                if (moveNode.IsOccupied)
                {
                    continue;
                }

                var nZIndex = GetNodeZIndex(moveNode);
                // Only strictly forward rows are kept: with SpawnIndexZ 7 and the creature on row
                // 5, rows 5 and above are skipped and row 4 is kept; from spawn row 1 the
                // direction flips.
                if (SpawnIndexZ == 7 ? nZIndex >= creatureZIndex : nZIndex <= creatureZIndex)
                {
                    continue;
                }

                var nodeCost = creature.GetMoveCost(moveNode);
				if ((MaxCost > 0 && nodeCost > MaxCost) || nodeCost > AIBehavior.RavenPower)
				{
                    continue;
                }

                var nodeMoveDmg = AIBehavior.GetMoveDamage(creature, moveNode);
				if(MaxMoveDamage > 0 && nodeMoveDmg > MaxMoveDamage)
				{
                    continue;
                }
                // Minimum damage at the node plus damage taken moving there; a lethal sum rejects
                // the node.
                var nodeDmg = AIBehavior.GetTileNodeMinDamage(moveNode) + nodeMoveDmg;

                if (nodeDmg >= creature.Hitpoints)
				{
					continue;
				}

                var a = new AIMoveAction() { Cost = nodeCost, Target = moveNode, Creature = creature };
				a.Weight = IsOpenResourceNode(moveNode) ? ResourceWeight : 0;
				// nodeDmg is below hitpoints here, so the penalty is 0 to 9; e.g. 3 damage on 10
				// hitpoints subtracts 3.
				a.Weight -= (int)((float)nodeDmg / creature.Hitpoints * 10);
				actions.Add(a);
			}
		}

		return actions.Count != 0 ? actions.OrderByDescending(a => a.Weight).FirstOrDefault() : null;
	}
	
	private AIAction FindResourceMove()
	{
		var actions = new List<AIAction>();
		foreach (var creature in AIBehavior.Creatures)
		{
			// Creatures already on a resource tile stay put.
			if(creature.IsSpent || creature.Node.IsResourceTile())
			{
				continue;
			}

			var resources = creature.MoveNodes.Where(n => n.IsResourceTile()).ToList();
			foreach (var moveNode in resources)
			{
				// Resources the AI already controls are not targets.
				if(moveNode.ControlledByPlayer == AIBehavior.Player)
				{
					continue;
				}

				var nodeCost = creature.GetMoveCost(moveNode);
				if ((MaxCost > 0 && nodeCost > MaxCost) || nodeCost > AIBehavior.RavenPower)
                {
                    continue;
                }

                var nodeMoveDmg = AIBehavior.GetMoveDamage(creature, moveNode);

				if(
					(MaxMoveDamage > 0 && nodeMoveDmg > MaxMoveDamage) || 
					nodeMoveDmg >= creature.Hitpoints
				)
                {
                    continue;
                }

                var nodeEnvDmg = AIBehavior.GetTileNodeEnvironmentDamage(moveNode);
				// Any environment damage rejects the node, whatever SurvivalRate is.
				if(nodeEnvDmg > 0)
				{
					continue;
				}

                var nodeDmg = AIBehavior.GetTileNodeDamage(moveNode, SurvivalRate);

                // Below High, lethal nodes remain and are only penalised, so the penalty can
                // exceed 10: 15 damage on 10 hitpoints subtracts 15.
                if (SurvivalRate == Priority.High && nodeDmg >= creature.Hitpoints)
				{
                    continue;
                }

                var action = new AIMoveAction();
                action.Cost = nodeCost;
				action.Target = moveNode;
				action.Creature = creature;
				action.Weight = ResourceWeight;
				// E.g. ResourceWeight 5, cost 3 of RavenPower 6 and 2 damage on 10 hitpoints give
				// 5 + 1 - 2 = 4.
				action.Weight += (int)((1 - ((float)nodeCost / AIBehavior.RavenPower)) * CostWeight);
				action.Weight -= (int)((float)nodeDmg / creature.Hitpoints * 10);
				actions.Add(action);
			}
		}

		return actions.Count != 0 ? actions.OrderByDescending(a => a.Weight).FirstOrDefault() : null;
	}

	/// <summary>
    /// Gets the z (row) index of a given node from its 2d array index: n_x + n_y * num_nodes
	/// </summary>
	/// <returns>The node index z.</returns>
	/// <param name="node">Node.</param>
	private int GetNodeZIndex(TileNode node)
    {
		// Integer division yields the row: with nodesXCount 9, Idx 20 is row 2.
		return node.Idx / AIBehavior.Player.Map.nodesXCount;
    }

    /// <summary>
	/// returns whether the tile node is a resource tile and the controlling party is not the player.
	/// </summary>
	/// <returns><c>true</c>, if open resource node was ised, <c>false</c> otherwise.</returns>
	/// <param name="node">Node.</param>
	private bool IsOpenResourceNode(TileNode node)
    {
		// True for resource tiles the AI does not control, whether neutral or held by the enemy.
		return node.IsResourceTile() && node.ControlledByPlayer != AIBehavior.Player;
    }

	/// <summary>
	/// Default has no case in Apply's switch and selects the random offensive or defensive search.
	/// </summary>
	public enum MovementMode
	{
		Default,
		MoveAwayFromSureDeath,
		MoveTowardsEnemyStronghold,
		MoveToResource
	}
}
