using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
    public static string Get(string key) { throw new System.NotImplementedException(); }
}
