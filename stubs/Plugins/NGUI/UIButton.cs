using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UnityEngine.MonoBehaviour
{
    public static UIButton current;
    public List<EventDelegate> onClick;
}
