using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Debug
    {
        public static bool isDebugBuild { get; }
        public static void Log(object message) { throw new System.NotImplementedException(); }
        public static void LogWarning(object message) { throw new System.NotImplementedException(); }
        public static void LogError(object message) { throw new System.NotImplementedException(); }
    }
}
