using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Battleground : UnityEngine.ScriptableObject
{
    public string Name;
}
