using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TweenScale : UnityEngine.MonoBehaviour
{
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale) { throw new System.NotImplementedException(); }
}
