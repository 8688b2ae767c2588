// Stands in for the Android native plug-in's yes/no dialog: Create opens it (the open one is
// Current) and the user, here the host or a test, answers it with Answer.
using System;
using UnityEngine;

public class AndroidDialog : MonoBehaviour
{
    public event Action<AndroidDialogResult> ActionComplete;

    /// <summary>The dialog open now, or null.</summary>
    public static AndroidDialog Current { get; private set; }

    public string Title { get; private set; }
    public string Message { get; private set; }
    public string Yes { get; private set; }
    public string No { get; private set; }
    /// <summary>The third (neutral) button's label, or null for a yes/no dialog; pressing it answers CANCEL.</summary>
    public string Neutral { get; private set; }

    public static AndroidDialog Create(string title, string message, string yes, string no, string neutral = null)
    {
        var dialog = new GameObject("AndroidDialog").AddComponent<AndroidDialog>();
        DontDestroyOnLoad(dialog.gameObject);
        dialog.Title = title;
        dialog.Message = message;
        dialog.Yes = yes;
        dialog.No = no;
        dialog.Neutral = neutral;
        Current = dialog;
        return dialog;
    }

    /// <summary>Closes the dialog with the given result and reports it.</summary>
    public void Answer(AndroidDialogResult result)
    {
        if (Current == this) { Current = null; }
        Destroy(gameObject);
        if (ActionComplete != null) { ActionComplete(result); }
    }
}
