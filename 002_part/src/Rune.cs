using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Rune
{
    public Type RuneType;
    public int Value;
    public int RavenCost;
    public bool IsReady { get; }
    public bool IsCasting { get; }
    public bool IsValidCastNode(TileNode node) { throw new System.NotImplementedException(); }
    public void Cast(TileNode target) { throw new System.NotImplementedException(); }
    public enum Type { Damage, Heal, Shield, Obstacle, Speed, SetAttributeTo }
}
