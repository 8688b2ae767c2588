using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Shader shader { get; set; }
        public Color color { get; set; }
    }
}
