using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;


/// <summary>
/// Damage Condition
/// The Damage Condition is used to find out if the AI is in a state of attacking or defending.
/// For this reason the condition contains two priority levels, one for attacking and one for defending.
/// These two priority levels defines how much the possible strength of the creatures both in your
/// and the enemies control is calculated.
/// Your creatures are calculated with the attack priority, while
/// the enemy creatures are calculated with the defend priority.
/// We then added the possibility to calculate a gain for the two sides called attack and defend gain.
/// This gain can be calculated by the player runes, which are added to the summaries of the creature side.
/// </summary>
[Serializable]
public class AIDamageCondition : AIBehaviorCondition
{
    public enum DamageConditionType
    {
        LessThanEnemy,
        LessEqualThanEnemy,
        EqualAsEnemy,
        EqualLargerThanEnemy,
        LargerThanEnemy,
    }

    public DamageConditionType PriorityType;
    
    public Priority AttackPriority;
    public Priority DefensePriority;

    public AIDamageCondition() : base(ConditionType.Damage)
    {
    }

    /// <summary>
    /// Compares our side's summed damage plus ready damage runes against the enemy side's; an
    /// unhandled PriorityType yields false.
    /// </summary>
    public override bool IsSet(bool isFirstPass)
    {
        int attkGain = GetAttackGain();
        int defGain = GetDefenseGain();

        switch(PriorityType)
        {
            case DamageConditionType.LessThanEnemy:
                return attkGain < defGain;
            case DamageConditionType.LessEqualThanEnemy:
                return attkGain <= defGain;
            case DamageConditionType.EqualAsEnemy:
                return attkGain == defGain;
            case DamageConditionType.EqualLargerThanEnemy:
                return attkGain >= defGain;
            case DamageConditionType.LargerThanEnemy:
                return attkGain > defGain;
        }

        return false;
    }

    /// <summary>
    /// Gets the damage depending on the priority setting.
    /// </summary>
	/// <returns>The damage.</returns>
	/// <param name="creature">Creature.</param>
    private int GetDamage(Creature creature)
    {
        // Healers contribute no damage to either side's strength.
        if (creature.Type == UnitType.Healer)
        {
            return 0;
        }
        
        // Our own creatures are rated with AttackPriority; every other creature falls through to
        // DefensePriority.
        if (creature.Owner == AIBehavior.Player)
        {
            switch (AttackPriority)
            {
                case Priority.Low:
                    return creature.MinDamage;
                case Priority.Medium:
                    // Medium uses the integer midpoint, e.g. min 3 and max 6 gives 4.
                    return (creature.MinDamage + creature.MaxDamage) / 2;
                case Priority.High:
                    return creature.MaxDamage;
            }
        }

        switch (DefensePriority)
        {
            case Priority.Low:
                return creature.MinDamage;
            case Priority.Medium:
                return (creature.MinDamage + creature.MaxDamage) / 2;
            case Priority.High:
                return creature.MaxDamage;
        }

        // Reached only for a Priority value none of the cases cover.
        return 0;
    }

    /// <summary>
    /// Gets the creature damage. Special cases have been made for creatures with area damage.
    /// </summary>
	/// <returns>The creature damage.</returns>
	/// <param name="creature">Creature.</param>
    private int GetCreatureDamage(Creature creature)
    {
        // Area creatures are rated by their area output alone, not by their single-target damage.
        if(!creature.HasAOE)
        {
            return GetDamage(creature);
        }
        
        int dmg = 0;

        // AOEDirections is an 8-bit mask; each set bit adds AOEDamage times AOERange, e.g. 3 bits,
        // damage 2, range 2 gives 12.
        for (int i = 0; i < 8; i++ )
        {

            if( (creature.AOEDirections & (1 << i)) != 0 ) 
            {
                dmg += creature.AOEDamage * creature.AOERange;
            }   
        }

        return dmg;
    }

    /// <summary>
    ///  Calculates the attack gain based on the edited creatures, which resides in the player which does the attacking.
    /// </summary>
	/// <returns>The attack gain.</returns>
    private int GetAttackGain()
    {
        return GetGain(AIBehavior.Creatures);
    }

    /// <summary>
    ///  Calculates the defense gain based on the enemy creatures.
    /// </summary>
	/// <returns>The defense gain.</returns>
    private int GetDefenseGain()
    {
        return GetGain(AIBehavior.EnemyCreatures);
    }
    /// <summary>
	/// Calculates the gain.
	/// </summary>
	/// <returns>The gain.</returns>
	/// <param name="creatures">Creatures.</param>
    private int GetGain(List<Creature> creatures)
    {
        int gain = 0;
        // Runes are read from the owner of the first creature, so the list is assumed to hold
        // creatures of one owner; an empty list gives 0 and no runes.
        if (creatures.Count > 0)
        {
            var player = creatures[0].Owner;
            // Only runes that are ready and of damage type count toward the gain.
            var damageRunes = player.Runes.Where(r => r.IsReady && r.RuneType == Rune.Type.Damage).ToList();
            foreach (var rune in damageRunes)
            {
                gain += rune.Value;
            }
        }

        foreach (var creature in creatures)
        {
            gain += GetCreatureDamage(creature);
        }

        return gain;
    }
}
