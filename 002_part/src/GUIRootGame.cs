using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUIRootGame : UnityEngine.MonoBehaviour
{
    public Color[] FactionHUDColors;
}
