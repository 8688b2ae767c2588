using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIInput : UnityEngine.MonoBehaviour
{
    public static UIInput current;
    public List<EventDelegate> onChange;
    public string value { get; set; }
    public Color defaultColor { get; set; }
}
