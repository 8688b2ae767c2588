using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Mathf
    {
        public static int Clamp(int value, int min, int max) { throw new System.NotImplementedException(); }
        public static int Max(int a, int b) { throw new System.NotImplementedException(); }
        public static bool Approximately(float a, float b) { throw new System.NotImplementedException(); }
        public static float Lerp(float a, float b, float t) { throw new System.NotImplementedException(); }
    }
}
