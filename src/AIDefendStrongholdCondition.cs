using UnityEngine;

using System;
using System.Linq;

/// <summary>
/// AIDefendStrongholdCondition
/// Checks if a stronghold needs to be defended in the beginning of a match.
/// The AI only checks its own 1st and 7th row in the object array that holds all tiles on the board.
/// </summary>
[Serializable]
public class AIDefendStrongholdCondition : AIBehaviorCondition
{
    public AIDefendStrongholdCondition() : base(ConditionType.Defensive)
    {

    }

	[System.Xml.Serialization.XmlIgnore]
	private int ZIndex
    {
		get{
			// Side 1 guards row 1, any other side guards row 7.
			return AIBehaviorTree.Current.Player.PlayerSide == 1 ? 1 : 7;
        }
    }

	[System.Xml.Serialization.XmlIgnore]
	private MapNav Map
    {
		get{
			return AIBehaviorTree.Current.Player.Map;
        }
    }

    /// <summary>
    /// True when an enemy melee unit stands on our home row with no Assassin or Warrior of ours
    /// beside it on that row.
    /// </summary>
    public override bool IsSet(bool isFirstPass)
    {
		var zIdx = ZIndex;
		foreach(var enemy in AIBehaviorTree.Current.EnemyCreatures)
        {
            // Wizards, Rangers and Healers are not treated as stronghold threats.
            if (
                enemy.Type == UnitType.Wizard ||
                enemy.Type == UnitType.Ranger ||
				enemy.Type == UnitType.Healer)
            {
                continue;
            }

			// If any of our non-healers can kill this enemy outright with minimum damage, it is no
			// threat; the other enemies are still examined.
			bool canPlayerKillEnemy = AIBehaviorTree.Current.PlayerCreatures.Any(c => c.Type != UnitType.Healer && c.CanAttack(enemy) && c.MinDamage >= enemy.Hitpoints);
            
            if(canPlayerKillEnemy)
            {
                continue;
            }

			var enemyZIdx = GetZIndex(enemy.Node);
			if (enemyZIdx != zIdx)
            {
                continue;
            }

            // Idx plus or minus one may wrap to a neighbouring row; the row checks below discard
            // such neighbours. An enemy at index 0 or the last index would fall outside the array.
            var left = Map.nodes[enemy.Node.Idx - 1];
			var right = Map.nodes[enemy.Node.Idx + 1];
			left = GetZIndex(left) == zIdx ? left : null;
			right = GetZIndex(right) == zIdx ? right : null;


            if(right != null)
            {
				var unit = right.Units.FirstOrDefault() as Creature;
                
                if(unit != null
                    && unit.Owner == AIBehaviorTree.Current.Player 
                    && (unit.Type == UnitType.Assassin || unit.Type == UnitType.Warrior)
                )
                {
                    continue;
                }
            }

            if(left != null)
            {
				var unit = left.Units.FirstOrDefault() as Creature;
                
                if (unit != null
                    && unit.Owner == AIBehaviorTree.Current.Player 
                    && (unit.Type == UnitType.Assassin || unit.Type == UnitType.Warrior)
                )
                {
                    continue;
                }
            }
            
            return true;
        }

        return false;
    }

    private int GetZIndex(TileNode node)
    {
        // Row index from a flat index laid out row by row, e.g. Idx 17 with 8 columns is row 2.
        return node.Idx / Map.nodesXCount;
    }

    
}
