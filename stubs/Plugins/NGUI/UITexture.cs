using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture { get; set; }
}
