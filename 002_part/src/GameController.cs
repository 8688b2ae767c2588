using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameController : UnityEngine.MonoBehaviour
{
    public event Action<GamePlayer> CurrentPlayerChanged;
    public GamePlayer Player1 { get; }
    public GamePlayer CurrentPlayer { get; }
    public List<GamePlayer> Players { get; }
    public int MaxPlayerCreatures { get; }
    public GUIRootGame UI { get; }
    public void EndTurn() { throw new System.NotImplementedException(); }
    public GameUnit SpawnUnit(Creature creature, GamePlayer player, TileNode node) { throw new System.NotImplementedException(); }
    public void MoveCreature(Creature creature, TileNode target) { throw new System.NotImplementedException(); }
}
