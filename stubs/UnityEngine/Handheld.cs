using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Handheld
    {
        public static void StartActivityIndicator() { throw new System.NotImplementedException(); }
        public static void StopActivityIndicator() { throw new System.NotImplementedException(); }
    }
}
