using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Creature : GameUnit
{
    public int RavenCost;
    public int MinDamage;
    public int MaxDamage;
    public bool HasAOE;
    public int AOEDirections;
    public int AOEDamage;
    public int AOERange;
    public int MoveDirections;
    public int AttackDirections;
    public float MoveCostMod;
    public float AttackCostMod;
    public int PassiveAreaDamage;
    public TileNode.TileTypes OccupyTileLayers;
    public bool IsSpent { get; }
    public bool IsMoving { get; }
    public List<TileNode> MoveNodes { get; }
    public bool CanAttack(GameUnit target) { throw new System.NotImplementedException(); }
    public bool CanAttackFromNode(TileNode fromNode, TileNode targetNode) { throw new System.NotImplementedException(); }
    public TileNode GetAttackFromNode(TileNode targetNode) { throw new System.NotImplementedException(); }
    public int GetAttackCost(TileNode fromNode, TileNode targetNode) { throw new System.NotImplementedException(); }
    public int GetAttackCost(GameUnit target) { throw new System.NotImplementedException(); }
    public int GetMoveCost(TileNode node) { throw new System.NotImplementedException(); }
    public int GetMoveRange(int power) { throw new System.NotImplementedException(); }
    public void GetNodes(out List<TileNode> nodeMovement, out List<TileNode> availableNodes, int power) { throw new System.NotImplementedException(); }
}
