using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AndroidMessage : UnityEngine.MonoBehaviour
{
    public event Action<AndroidDialogResult> ActionComplete;
    public static AndroidMessage Create(string title, string message, string ok) { throw new System.NotImplementedException(); }
}
