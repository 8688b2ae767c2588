using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Quaternion
    {
        public static Quaternion identity { get; }
        public static Quaternion Euler(float x, float y, float z) { throw new System.NotImplementedException(); }
        public static Quaternion LookRotation(Vector3 forward) { throw new System.NotImplementedException(); }
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) { throw new System.NotImplementedException(); }
    }
}
