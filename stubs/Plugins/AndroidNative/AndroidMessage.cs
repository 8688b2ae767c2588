// Stands in for the Android native plug-in's message box with one OK button: Create opens it (the
// open one is Current) and the user, here the host or a test, closes it with Answer.
using System;
using UnityEngine;

public class AndroidMessage : MonoBehaviour
{
    public event Action<AndroidDialogResult> ActionComplete;

    /// <summary>The message open now, or null.</summary>
    public static AndroidMessage Current { get; private set; }

    public string Title { get; private set; }
    public string Message { get; private set; }
    public string Ok { get; private set; }

    public static AndroidMessage Create(string title, string message, string ok)
    {
        var dialog = new GameObject("AndroidMessage").AddComponent<AndroidMessage>();
        DontDestroyOnLoad(dialog.gameObject);
        dialog.Title = title;
        dialog.Message = message;
        dialog.Ok = ok;
        Current = dialog;
        return dialog;
    }

    /// <summary>Closes the message (OK answers CLICKED) and reports the result.</summary>
    public void Answer(AndroidDialogResult result = AndroidDialogResult.CLICKED)
    {
        if (Current == this) { Current = null; }
        Destroy(gameObject);
        if (ActionComplete != null) { ActionComplete(result); }
    }
}
