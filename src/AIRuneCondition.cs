/*
 * Tests whether the AI player or its enemy holds a rune of RuneType whose ready state equals
 * IsReady; the HasNot modes negate that test. The constructor sets IsReady to true, so by default
 * only ready runes count. Setting it to false counts only runes that are not ready. An unknown
 * mode gives false.
 */
using UnityEngine;
using System.Linq;
using System;


[Serializable]
public class AIRuneCondition : AIBehaviorCondition
{
    public enum RuneConditionMode
    {
       HasRune,
       HasNotRune,
       EnemyHasRune,
       EnemyHasNotRune
    }

    public Rune.Type RuneType;
    public RuneConditionMode ConditionMode;

    public bool IsReady;

    public AIRuneCondition()
        : base(ConditionType.Rune)
    {
        IsReady = true;
    }

    public override bool IsSet(bool isFirstPass)
    {
        switch (ConditionMode)
        {
            case RuneConditionMode.HasRune:
                return AIBehaviorTree.Current.Player.Runes.Count(r => r.RuneType == RuneType && r.IsReady == IsReady) != 0;

            case RuneConditionMode.HasNotRune:
                return AIBehaviorTree.Current.Player.Runes.Count(r => r.RuneType == RuneType && r.IsReady == IsReady) == 0;

            case RuneConditionMode.EnemyHasRune:
                return AIBehaviorTree.Current.Enemy.Runes.Count(r => r.RuneType == RuneType && r.IsReady == IsReady) != 0;

            case RuneConditionMode.EnemyHasNotRune:
                return AIBehaviorTree.Current.Enemy.Runes.Count(r => r.RuneType == RuneType && r.IsReady == IsReady) == 0;
        }

        return false;
    }

}
