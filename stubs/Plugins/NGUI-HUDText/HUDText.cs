using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HUDText : UnityEngine.MonoBehaviour
{
    public void Add(object obj, Color c, float stayDuration) { throw new System.NotImplementedException(); }
}
