using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class GameExtensions
{
    public static MapDirections ToMapDirections(this int directions, int playerSide) { throw new System.NotImplementedException(); }
    public static bool IsSet(this TileNode.TileTypes mask, TileNode.TileTypes flags) { throw new System.NotImplementedException(); }
    public static bool IsResourceTile(this TileNode node) { throw new System.NotImplementedException(); }
    public static void SetGameObjectActive(this Component component, bool active) { throw new System.NotImplementedException(); }
    public static T GetComponentInParents<T>(this GameObject go) { throw new System.NotImplementedException(); }
}
