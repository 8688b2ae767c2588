using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : UnityEngine.MonoBehaviour
{
    public static Hashtable Hash(params object[] args) { throw new System.NotImplementedException(); }
    public static void MoveTo(GameObject target, Hashtable args) { throw new System.NotImplementedException(); }
    public static void PunchPosition(GameObject target, Vector3 amount, float time) { throw new System.NotImplementedException(); }
    public static void PunchRotation(GameObject target, Vector3 amount, float time) { throw new System.NotImplementedException(); }
    public static void PunchScale(GameObject target, Vector3 amount, float time) { throw new System.NotImplementedException(); }
    public enum EaseType { }
}
