using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab) { throw new System.NotImplementedException(); }
}
