using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Platforms
{
    public static bool IsMobilePlatform { get; }
}
