using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Campaign : UnityEngine.ScriptableObject
{
    public string Name;
    public string Description;
    public Texture PreviewImage;
    public bool IsUnlocked { get; }
}
