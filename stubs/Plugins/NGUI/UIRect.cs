using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIRect : UnityEngine.MonoBehaviour
{
    public float alpha { get; set; }
}
