using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUISpellInfoWindow : UnityEngine.MonoBehaviour
{
    public static void Show(Rune spell, Action onClosed) { throw new System.NotImplementedException(); }
}
