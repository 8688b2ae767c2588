using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Time
    {
        public static float deltaTime { get; }
        public static float time { get; }
        public static float realtimeSinceStartup { get; }
    }
}
