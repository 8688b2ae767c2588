using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AndroidDialog : UnityEngine.MonoBehaviour
{
    public event Action<AndroidDialogResult> ActionComplete;
    public static AndroidDialog Create(string title, string message, string yes, string no) { throw new System.NotImplementedException(); }
}
