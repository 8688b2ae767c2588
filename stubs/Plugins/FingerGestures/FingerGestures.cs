using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FingerGestures : UnityEngine.MonoBehaviour
{
    public static IFingerList Touches { get; }
    public class Finger
    {
        public Vector2 Position { get; }
    }
    public interface IFingerList
    {
        FingerGestures.Finger this[int index] { get; }
        int Count { get; }
    }
}
