using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Input
    {
        public static bool anyKey { get; }
        public static Vector3 mousePosition { get; }
        public static bool GetMouseButtonDown(int button) { throw new System.NotImplementedException(); }
        public static bool GetKeyUp(KeyCode key) { throw new System.NotImplementedException(); }
    }
}
