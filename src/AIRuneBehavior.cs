/*
 * Scores rune casts for the AI and returns the one with the highest weight, or null. Apply gathers
 * the player's ready runes of RuneType and drops those that cost more than RavenPower. It then
 * asks a finder for the rune's type for its best target; each finder builds AIRuneAction
 * candidates and keeps the top weight. Most weights add a cost term, (1 - RavenCost / RavenPower)
 * * CostWeight, so cheaper runes score higher: a cost of 2 with 8 power and CostWeight 50 adds 37.
 * Several finders roll OffensiveRate to choose between an aggressive and a cautious way of
 * scoring.
 */
using System;
using System.Xml.Serialization;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;


public class AIRuneBehavior : AIBehavior
{
    /// <summary>
    /// Flat score for a cast that can kill its target; the cautious damage scoring also multiplies
    /// it by the best attack power found.
    /// </summary>
    public const int KILL_WEIGHT = 50;

    public Rune.Type RuneType;

    [XmlIgnoreAttribute]
    public override string TypeName
    {
        get { return "Rune"; }
    }

    /// <summary>
    /// Percent chance, 0 to 100, that IsOffensive returns true; FindAttributeActions uses it for
    /// its own separate roll.
    /// </summary>
    public int OffensiveRate = 50;
    /// <summary>
    /// Scales the cost term, while Weight scales the target-value term in each finder.
    /// </summary>
    public int CostWeight = 50;
    public int Weight = 50;
    /// <summary>
    /// When set, damage runes only consider enemies that the rune's Value can finish in one cast.
    /// </summary>
    public bool AttackSureKill;

    public AIRuneBehavior()
    {}

    public override AIAction Apply()
    {
        // Only runes of this behavior's RuneType are considered, even though the switch below
        // handles every type.
        List<Rune> runes = AIBehaviorTree.Current.Player.Runes.Where(r => r.IsReady &&
			                                                                  r.RuneType == RuneType).ToList();
        if (runes.Count == 0)
            return null;

        List<AIAction> actions = new List<AIAction>();

        foreach (var rune in runes)
        {
            // Runes that the current raven power cannot pay for are dropped, so the cost term in
            // the finders stays between 0 and CostWeight when RavenPower is positive.
            if (rune.RavenCost > RavenPower)
                continue;

            AIAction action = null;

            switch (rune.RuneType)
            {
                case Rune.Type.Damage:
                    {
                        action = FindDamageActions(rune);
                        break;
                    }

                case Rune.Type.Heal:
                    {
                        action = FindHealingAction(rune);
                        break;
                    }

                case Rune.Type.Shield:
                    {
                        action = FindShieldingAction(rune);
                        break;
                    }

                case Rune.Type.Obstacle:
                    {
                        action = FindObstacleAction(rune);
                        break;
                    }

                case Rune.Type.Speed:
                    {
                        action = FindSpeedActions(rune);
                        break;
                    }
                case Rune.Type.SetAttributeTo:
                    {
                        action = FindAttributeActions(rune);
                        break;
                    }
            }

            if (action != null)
                actions.Add(action);
        }

        if (actions.Count == 0)
            return null;

        // On a tie the earlier rune wins, because OrderByDescending is a stable sort.
        return actions.OrderByDescending(a => a.Weight).First();
    }


    /// <summary>
    /// Rolls anew on each call, so each rune checked by a finder gets its own outcome.
    /// </summary>
    bool IsOffensive()
    {
        return UnityEngine.Random.Range(0, 100) < OffensiveRate;
    }

    AIAction FindDamageActions(Rune rune)
    {
        // No branch below ever picks an enemy that is shielded or stands on a tile the rune cannot
        // target.
        if (EnemyCreatures == null || EnemyCreatures.Count == 0)
            return null;

         List<AIAction> ret = new List<AIAction>();

        if( AttackSureKill ) 
        {

            foreach( var c in EnemyCreatures )
            {
                if ( c.IsShielded || !rune.IsValidCastNode( c.Node )  || 
                    c.Hitpoints > rune.Value )
                { continue; }

                 AIRuneAction a = new AIRuneAction(rune, c.Node);
                a.Cost = rune.RavenCost;
                a.Weight = KILL_WEIGHT;
                a.Weight += (int)((1f - ((float)rune.RavenCost / RavenPower)) * CostWeight);
                ret.Add(a);
            }


            return ret.Count == 0 ? null : ret.OrderByDescending(a => a.Weight).First();
        }

        // Offensive roll: every valid enemy is a candidate, whether or not the hit is lethal.
        if (IsOffensive())
        {

            foreach (var c in EnemyCreatures)
            {
                if (c.IsShielded || !rune.IsValidCastNode(c.Node))
                    continue;

                bool sureKill = c.Hitpoints <= rune.Value;
                AIRuneAction a = new AIRuneAction(rune, c.Node);
                a.Cost = rune.RavenCost;
                // Non-lethal hits score by the share of hitpoints taken: Value 3 on 5 hitpoints
                // gives 0.6 of Weight.
                a.Weight = sureKill ? KILL_WEIGHT : (int)((float)rune.Value / c.Hitpoints * Weight);
                a.Weight += (int)((1f - ((float)rune.RavenCost / RavenPower)) * CostWeight);
                ret.Add(a);

            }


            return ret.Count == 0 ? null : ret.OrderByDescending(a => a.Weight).First();
        }

        // Cautious roll: the target is the enemy that threatens own units most. For each own unit
        // the enemy can attack, the first out argument of GetCreatureMinAttackPower is kept if it
        // is the largest so far. That value times KILL_WEIGHT adds the most to the score: 2 adds
        // 100. The creature's single-argument attack power over 15 adds a fraction of Weight.
        foreach (var c in EnemyCreatures)
        {
            if (c.IsShielded || !rune.IsValidCastNode(c.Node))
                continue;

            int maxPower = 0;
            foreach (var unit in Units)
            {
                if (!c.CanAttack(unit))
                    continue;

                int minPower, maxAtkPower;
                GetCreatureMinAttackPower(c, unit, out maxAtkPower, out minPower);
                if (maxAtkPower > maxPower)
                    maxPower = maxAtkPower;
            }

            AIRuneAction a = new AIRuneAction(rune, c.Node);
            a.Cost = rune.RavenCost;
            a.Weight = (int)((GetCreatureMinAttackPower(c) / 15f) * Weight);
            a.Weight += maxPower * KILL_WEIGHT;
            a.Weight += (int)((1f - ((float)rune.RavenCost / RavenPower)) * CostWeight);
            ret.Add(a);
        }

         return ret.Count == 0 ? null : ret.OrderByDescending(a => a.Weight).First();
    }

    AIAction FindHealingAction(Rune rune)
    {
        if (Creatures == null || Creatures.Count == 0)
            return null;

        List<AIAction> ret = new List<AIAction>();

        if (IsOffensive())
        {
            foreach (var c in Creatures)
            {
                if (!rune.IsValidCastNode( c.Node ) )
                    continue;

                AIRuneAction a = new AIRuneAction(rune, c.Node);
                a.Cost = rune.RavenCost;
                // Whole-number division: Value 5 on 5 hitpoints gives 10 / 5 = 2, which is twice
                // Weight, while Value 3 on 5 gives 8 / 5 = 1.
                a.Weight = ((rune.Value + c.Hitpoints) / c.Hitpoints) * Weight;
                a.Weight += (int)((1f - ((float)rune.RavenCost / RavenPower)) * CostWeight);
                ret.Add(a);
            }

            return ret.Count == 0 ? null : ret.OrderByDescending(a => a.Weight).First();
        }

        // Cautious roll: the creature that has lost the largest share of StartHitpoints scores
        // highest, so 2 of 8 hitpoints left gives 0.75 of Weight.
        foreach (var c in Creatures)
        {
            if (!rune.IsValidCastNode(c.Node))
                continue;

            AIRuneAction a = new AIRuneAction(rune, c.Node);
            a.Cost = rune.RavenCost;

            a.Weight = (int)((1f - ((float)c.Hitpoints / c.StartHitpoints)) * Weight);                              //heal the hurt first
            a.Weight += (int)((1f - ((float)rune.RavenCost / RavenPower)) * CostWeight);
            ret.Add(a);
        }

        return ret.Count == 0 ? null : ret.OrderByDescending(a => a.Weight).First();
    }


    AIAction FindShieldingAction(Rune rune)
    {
        if (Creatures == null || Creatures.Count == 0)
            return null;

        List<AIAction> ret = new List<AIAction>();

        foreach (var c in Creatures)
        {
            // Only own creatures that IsSureDeath flags are shield candidates, ranked by the share
            // of hitpoints they have lost.
            if (!IsSureDeath(c) || !rune.IsValidCastNode( c.Node ) )
                continue;

            AIRuneAction a = new AIRuneAction(rune, c.Node);
            a.Cost = rune.RavenCost;
            a.Weight = (int)( ( 1f - ( (float)c.Hitpoints / c.StartHitpoints ) ) * Weight );
            a.Weight += (int)((1f - ((float)rune.RavenCost / RavenPower)) * CostWeight);
            ret.Add(a);
        }

        return ret.Count == 0 ? null : ret.OrderByDescending(a => a.Weight).First();
    }

    AIAction FindObstacleAction( Rune rune )
    {
        if (EnemyCreatures == null || EnemyCreatures.Count == 0)
            return null;
		

        // Looks for the enemy whose best minimum attack on a threatened own unit is the highest.
        // The int.MinValue start lets any attack value replace it, and the strict comparisons keep
        // the first match on ties.
        int maxMinAtkPower = int.MinValue;
        int maxMaxAtkPower = 0;
        Creature maxCreature = null;
        GameUnit targetUnit = null;

        foreach (var c in EnemyCreatures)
        {
            int bestMinAtkPower = int.MinValue;
            int bestMaxAtkPower = 0;
            GameUnit bestTargetUnit = null;

            foreach (var unit in Units)
            {
                if (!IsSureDeath(unit) || !c.CanAttack(unit))
                    continue;

                int minAtk, maxAtk;
                // The first out argument receives the maximum attack and the second the minimum.
                GetCreatureMinAttackPower(c, unit, out maxAtk, out minAtk);
                if (minAtk > bestMinAtkPower)
                {
                    bestMinAtkPower = minAtk;
                    bestTargetUnit = unit;
                    bestMaxAtkPower = maxAtk;
                }
            }

            if (bestTargetUnit == null || maxMinAtkPower >= bestMinAtkPower)
                continue;

            maxMinAtkPower = bestMinAtkPower;
            maxCreature = c;
            targetUnit = bestTargetUnit;
            maxMaxAtkPower = bestMaxAtkPower;
        }

        if (maxCreature == null)
            return null;
		
        // The obstacle is placed on the enemy's path to the node it would attack from. After
        // reversing, the loop returns the first castable node, so nodes near the end of the
        // returned path are tried first.
        List<TileNode> path = maxCreature.GetPathTo(maxCreature.GetAttackFromNode(targetUnit.Node));
        if (path == null)
            return null;

        path.Reverse();

        foreach (var node in path)
        {
	        if (!rune.IsValidCastNode(node))
		        continue;	


            AIRuneAction action = new AIRuneAction(rune, node);
            action.Cost = rune.RavenCost;
            // Scored by the chosen unit's maximum attack power times Weight.
            action.Weight = maxMaxAtkPower * Weight;
            action.Weight += (int)((1f - ((float)rune.RavenCost / RavenPower)) * CostWeight);
            return action;
        }
        return null;
    }

    AIAction FindSpeedActions( Rune rune )
    {
        // The Value becomes the SpeedFactor that multiplies move costs: below 1 it speeds up own
        // units; otherwise it slows the strongest enemy melee-type unit.
        if (rune.Value < 1)
        {
            // Ranger, Healer and Wizard units are left out on both sides.
            List<Creature> creatures = Creatures.Where(c => c.Type != UnitType.Ranger && c.Type != UnitType.Healer && c.Type != UnitType.Wizard)
                                                .ToList();

            int nodeCount = Int32.MaxValue;
            TileNode targetNode = null;
            float rangePercentage = 0f;

                foreach (var creature in creatures)
                {
                    // Keeps the creature with the fewest move nodes, as long as it has at least
                    // one. rangePercentage is that count over its move range at MaxPower: 4 nodes
                    // over a range of 8 gives 0.5, which adds half of Weight.
                    if (creature.MoveNodes.Count >= nodeCount || creature.MoveNodes.Count == 0 || !rune.IsValidCastNode( creature.Node ) )
                        continue;

                    float range = creature.GetMoveRange(Player.MaxPower);

                    nodeCount = creature.MoveNodes.Count;
                    rangePercentage = nodeCount / range;
                    targetNode = creature.Node;
                }

            if (targetNode == null)
                return null;

            AIRuneAction a = new AIRuneAction(rune, targetNode);
            a.Cost = rune.RavenCost;
            a.Weight = (int)((1f - ((float)rune.RavenCost / RavenPower)) * CostWeight);
            a.Weight += (int)(rangePercentage * Weight);
            return a;
        }

        // The enemy with the highest single-argument attack power is slowed, and the first one
        // wins ties. Attack power 6 with Weight 50 adds 6 / 15 * 50 = 20.
        List<Creature> enemyCreatures = EnemyCreatures.Where(c => c.Type != UnitType.Ranger && c.Type != UnitType.Healer && c.Type != UnitType.Wizard)
                                                      .ToList();

        int maxAtkPower = Int32.MinValue;
        TileNode maxTargetNode = null;

        foreach (var enemyCreature in enemyCreatures)
        {
            int atkPower = GetCreatureMinAttackPower(enemyCreature);
            if ( atkPower <= maxAtkPower || !rune.IsValidCastNode( enemyCreature.Node ) )
                continue;

            maxAtkPower = atkPower;
            maxTargetNode = enemyCreature.Node;
        }

        if (maxTargetNode == null)
            return null;

        AIRuneAction ai = new AIRuneAction(rune, maxTargetNode);
        ai.Cost = rune.RavenCost;
        ai.Weight = (int)((1f - ((float)rune.RavenCost / RavenPower)) * CostWeight);
        ai.Weight += (int)((maxAtkPower / 15f) * Weight);
        return ai;
    }

    AIAction FindAttributeActions(Rune rune)
    {
        // Returns a fixed Weight of 100 with no cost term and does not set Cost.
        if (EnemyCreatures.Count == 0)
            return null;
        Creature target = null;
        int maxValue = 0;
        // True with an OffensiveRate percent chance; when true the score is the enemy's attack
        // power, otherwise its hitpoints.
        bool defensive = UnityEngine.Random.Range(0, 100) < OffensiveRate;

        foreach (var enemy in EnemyCreatures)
        {
            // Skips enemies with 4 or fewer hitpoints, and enemies that no own non-healer creature
            // can attack.
            if (enemy.Hitpoints <= 4)
                continue;
            bool highRisk = false;
            foreach (var creature in Creatures)
            {
                if (creature.Type == UnitType.Healer)
                    continue;

                if (creature.CanAttack(enemy))
                {
                    highRisk = true;
                    break;
                }
            }

            if (!highRisk)
                continue;

            int value = defensive ? GetCreatureMinAttackPower(enemy) : enemy.Hitpoints;

            // The score is multiplied by 4 when some own creature, healers included, can attack
            // the enemy and still pay for the attack after the rune's cost. For example, 6
            // hitpoints becomes 24.
            foreach (var creature in Creatures)
            {
                if (creature.CanAttack(enemy) && Player.Power - rune.RavenCost >= creature.GetAttackCost(enemy))
                {
                    value *= 4;
                    break;
                }
            }

            // maxValue starts at 0, so a target needs a positive score; the first one wins ties.
            if (value <= maxValue)
                continue;

            maxValue = value;
            target = enemy;
        }
        if (target == null)
            return null;
        return new AIRuneAction(rune, target.Node)
            {
                Weight = 100
            };
    }

}
