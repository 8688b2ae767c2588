using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TweenAlpha : UnityEngine.MonoBehaviour
{
    public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay = 0) { throw new System.NotImplementedException(); }
}
