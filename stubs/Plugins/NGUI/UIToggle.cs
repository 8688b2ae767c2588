using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UnityEngine.MonoBehaviour
{
    public static UIToggle current;
    public bool value { get; }
}
