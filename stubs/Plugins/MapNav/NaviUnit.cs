using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NaviUnit : UnityEngine.MonoBehaviour
{
    protected UnitEventDelegate OnUnitEvent;
    public TileNode Node { get; set; }
    public static NaviUnit SpawnUnit(GameObject unitFab, MapNav mapnav, TileNode node) { throw new System.NotImplementedException(); }
    public virtual void Init(UnitEventDelegate callback) { throw new System.NotImplementedException(); }
    public void LinkWith(TileNode targetNode) { throw new System.NotImplementedException(); }
    public List<TileNode> GetPathTo(TileNode targetNode) { throw new System.NotImplementedException(); }
    public enum UnitEvent { OnDestroy }
    public delegate void UnitEventDelegate(NaviUnit unit, UnitEvent eventCode);
}
