using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TUIGrid : UnityEngine.MonoBehaviour
{
    public float cellWidth;
    public void Reposition() { throw new System.NotImplementedException(); }
}
