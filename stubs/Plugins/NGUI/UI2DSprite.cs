using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D { get; set; }
}
