using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Resources
    {
        public static Object Load(string path) { throw new System.NotImplementedException(); }
        public static Object Load(string path, Type systemTypeInstance) { throw new System.NotImplementedException(); }
    }
}
