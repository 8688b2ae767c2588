using System.Collections.Generic;

/// <summary>
/// A player's statistics for one battle; GamePlayer counts them as the battle goes.
/// </summary>
public class PlayerStats
{
    public int NumberOfTurns;
    public int Moves;
    public float TimeUsedOnTurns;
    public int RavenPowerUsedTotal;
    public int RavenPowerUsedSummonCreatures;
    public int NumberOfSummonedCreatures;
    public int NumberOfLostCreatures;
    public int NumberOfLostStrongholds;
    public int NumberOfLostUnits;
    public Dictionary<UnitType, int> NumberOfTimesUsedCreature = new Dictionary<UnitType, int>();
}
