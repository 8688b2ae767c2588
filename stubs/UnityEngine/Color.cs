using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Color
    {
        public float a;
        public static Color red { get; }
        public static Color green { get; }
        public static Color blue { get; }
        public static Color white { get; }
        public static Color black { get; }
        public static Color yellow { get; }
        public static Color cyan { get; }
        public static Color magenta { get; }
    }
}
