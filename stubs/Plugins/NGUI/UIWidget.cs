using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : UIRect
{
    public Color color { get; set; }
    public int height { get; set; }
}
