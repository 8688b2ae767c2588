using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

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
    public Dictionary<UnitType, int> NumberOfTimesUsedCreature;
}
