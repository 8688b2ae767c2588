using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RuneEffect
{
    public Rune Rune { get; }
    public void Apply(GameUnit unit) { throw new System.NotImplementedException(); }
}
