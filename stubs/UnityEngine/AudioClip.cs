using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public int frequency { get; }
        public float length { get; }
    }
}
