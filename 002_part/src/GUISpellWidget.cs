using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUISpellWidget : UnityEngine.MonoBehaviour
{
    public Rune Spell { get; }
}
