using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioSettings
    {
        public static double dspTime { get; }
    }
}
