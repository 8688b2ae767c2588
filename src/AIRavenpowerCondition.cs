/*
 * Behavior-tree condition that compares raven power with a threshold or with the enemy's, using
 * the comparison set in Compare. Own and Enemy test current Power against RavenPowerAmount.
 * OwnMaxVsEnemyMax tests the player's MaxPower against the enemy's MaxPower and ignores
 * RavenPowerAmount.
 */
using System;

[Serializable]
public class AIRavenpowerCondition : AIBehaviorCondition
{
    public enum RavenPowerMode
    {
        Own,
        Enemy,
        OwnMaxVsEnemyMax
    }

    public int            RavenPowerAmount;
    public CompareType    Compare;
    public RavenPowerMode Mode;

    public AIRavenpowerCondition()
        : base(AIBehaviorCondition.ConditionType.RavenPower)
    {}

    public override bool IsSet(bool isFirstPass)
    {
        switch (Mode)
        {
            case RavenPowerMode.Own:
                return CompareAmount(AIBehaviorTree.Current.Player.Power);

            case RavenPowerMode.Enemy:
                return CompareAmount(AIBehaviorTree.Current.Enemy.Power);

            case RavenPowerMode.OwnMaxVsEnemyMax:
                return CompareAmount(AIBehaviorTree.Current.Player.MaxPower, AIBehaviorTree.Current.Enemy.MaxPower);
        }

        return false;
    }

    /// <summary>
    /// An rpAmount of -1 means RavenPowerAmount is used; any other value replaces it. Example:
    /// Compare LessEqual, own max 4 and enemy max 6 give 4 &lt;= 6, which is true. An unknown
    /// Compare yields false.
    /// </summary>
    bool CompareAmount(int ravenPower, int rpAmount = -1)
    {
        int amount = rpAmount == -1 ? RavenPowerAmount : rpAmount;

        switch (Compare)
        {
            case CompareType.Less:
                return ravenPower < amount;

            case CompareType.LessEqual:
                return ravenPower <= amount;

            case CompareType.Equal:
                return ravenPower == amount;

            case CompareType.EqualLarger:
                return ravenPower >= amount;

            case CompareType.Larger:
                return ravenPower > amount;
        }
        return false;
    }
}
