using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public Vector3(float x, float y, float z) { throw new System.NotImplementedException(); }
        public Vector3(float x, float y) { throw new System.NotImplementedException(); }
        public static Vector3 zero { get; }
        public static Vector3 one { get; }
        public static Vector3 up { get; }
        public static Vector3 left { get; }
        public static Vector3 right { get; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { throw new System.NotImplementedException(); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { throw new System.NotImplementedException(); }
        public static Vector3 operator *(Vector3 a, float d) { throw new System.NotImplementedException(); }
        public static bool operator ==(Vector3 a, Vector3 b) { throw new System.NotImplementedException(); }
        public static bool operator !=(Vector3 a, Vector3 b) { throw new System.NotImplementedException(); }
    }
}
