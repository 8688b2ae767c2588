using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TileNode : UnityEngine.MonoBehaviour
{
    public int Idx { get; }
    public TileTypes TileTypesMask { get; set; }
    public List<NaviUnit> Units { get; }
    public void Show(bool doShow) { throw new System.NotImplementedException(); }
    public IEnumerable<TileNode> GetAllInRangeWithUnits(int radius) { throw new System.NotImplementedException(); }
    public bool IsOccupied { get; }
    public RuneEffect RuneEffect { get; }
    public GamePlayer ControlledByPlayer { get; }
    public enum TileTypes { Obstacle = 0x8 }
}
