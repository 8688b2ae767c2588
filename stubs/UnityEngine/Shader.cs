using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        public static Shader Find(string name) { throw new System.NotImplementedException(); }
    }
}
