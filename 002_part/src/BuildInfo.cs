using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class BuildInfo
{
    public const int MajorVersion = 1;
    public const int MinorVersion = 0;
}
