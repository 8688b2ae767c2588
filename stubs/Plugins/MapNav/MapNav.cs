using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapNav : UnityEngine.MonoBehaviour
{
    public int nodesXCount;
    public TileNode[] nodes { get; }
}
