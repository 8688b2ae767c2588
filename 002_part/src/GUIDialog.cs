using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class GUIDialog
{
    public static void Show(string title, string message, Action<AndroidDialogResult> callback, string noThanks, string maybeLater, string rateNow) { throw new System.NotImplementedException(); }
}
