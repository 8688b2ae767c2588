using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class AIBehavior
{
    public abstract string TypeName { get; }
    public abstract AIAction Apply();
    public static GamePlayer Player { get; }
    public static int RavenPower { get; }
    public static List<Creature> Creatures { get; }
    public static List<Creature> EnemyCreatures { get; }
    public static List<GameUnit> Units { get; }
    public static List<GameUnit> EnemyUnits { get; }
    public static int GetTileNodeDamage(TileNode node, Priority priority) { throw new System.NotImplementedException(); }
    public static int GetTileNodeMinDamage(TileNode node) { throw new System.NotImplementedException(); }
    public static int GetTileNodeEnvironmentDamage(TileNode node) { throw new System.NotImplementedException(); }
    public static int GetMoveDamage(Creature creature, TileNode node) { throw new System.NotImplementedException(); }
    public static bool IsSureDeath(GameUnit unit) { throw new System.NotImplementedException(); }
    public static int GetCreatureMinAttackPower(Creature creature) { throw new System.NotImplementedException(); }
    public static int GetCreatureMinAttackPower(Creature creature, GameUnit target, out int maxAttackPower, out int minAttackPower) { throw new System.NotImplementedException(); }
}
