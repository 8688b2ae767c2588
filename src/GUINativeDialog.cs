using System;
using UnityEngine;

/// <summary>
/// Wrapper for native dialogs for different platforms
/// </summary>
public static class GUINativeDialog
{
	#region Static Fields
	private static bool _isShowing;
	#endregion

	/// <summary>
	/// Show a native yes/no dialog
	/// </summary>
	/// <param name="title">Title of the dialog</param>
	/// <param name="message">Message of the dialog</param>
	/// <param name="yes">Label of the yes button</param>
	/// <param name="no">Labe of the no button</param>
	/// <param name="yesCallback">Callback if yes is selected</param>
	public static void Show(string title, string message, string yes, string no, Action yesCallback)
	{
		Show(title, message, yes, no, yesCallback, null);
	}

	/// <summary>
	/// Show a native yes/no dialog
	/// </summary>
	/// <param name="title">Title of the dialog</param>
	/// <param name="message">Message of the dialog</param>
	/// <param name="yes">Label of the yes button</param>
	/// <param name="no">Labe of the no button</param>
	/// <param name="yesCallback">Callback if yes is selected</param>
	/// <param name="noCallback">Callback if no is selected</param>
	public static void Show(string title, string message, string yes, string no, Action yesCallback, Action noCallback)
	{
		if (_isShowing)
		{
			return;
		}

		_isShowing = true;
		AndroidDialog dialog = AndroidDialog.Create(title, message, yes, no);
		dialog.ActionComplete += result =>
		{
			_isShowing = false;
			switch (result) 
			{
			case AndroidDialogResult.YES: 
				if (yesCallback != null)
				{
					yesCallback();
				}
				break;
			case AndroidDialogResult.NO: 
			case AndroidDialogResult.CANCEL: 
			// CLICKED, CLOSED and touching outside the dialog count as no, the same as NO and CANCEL.
			case AndroidDialogResult.CLICKED: 
			case AndroidDialogResult.CLOSED:
			case AndroidDialogResult.USER_TOUCHED_OUTSIDE_DIALOG_WINDOW:
				if (noCallback != null)
				{
					noCallback();
				}
				break;
			}
		};
	}

	/// <summary>
	/// Show a native dialog with an OK button
	/// </summary>
	/// <param name="title">Title of the dialog</param>
	/// <param name="message">Message of the dialog</param>
	public static void Show(string title, string message)
	{
		Show(title, message, (Action)null);
	}

	/// <summary>
	/// Show a native dialog with an OK button
	/// <param name="title">Title of the dialog</param>
	/// <param name="message">Message of the dialog</param>
	/// <param name="ok">Label of the OK button</param>
	/// </summary>
	public static void Show(string title, string message, string ok)
	{
		Show (title, message, ok, null);
	}

	/// <summary>
	/// Show a native dialog with an OK button
	/// </summary>
	/// <param name="title">Title of the dialog</param>
	/// <param name="message">Message of the dialog</param>
	/// <param name="callback">Callback on dismiss</param>
	public static void Show(string title, string message, Action callback)
	{
		Show (title, message, Localization.Get("GENERIC_OK").ToUpper(), callback);
	}

	/// <summary>
	/// Show a native dialog with an OK button
	/// </summary>
	/// <param name="title">Title of the dialog</param>
	/// <param name="message">Message of the dialog</param>
	/// <param name="ok">Label of the OK button</param>
	/// <param name="callback">Callback on dismiss</param>
	public static void Show(string title, string message, string ok, Action callback)
	{
		AndroidMessage dialog = AndroidMessage.Create(title, message, ok);
		dialog.ActionComplete += result =>
		{
			if (callback != null)
			{
				callback();
			}
		};
	}

	/// <summary>
	/// Hide a native dialog
	/// </summary>
	public static void Hide()
	{
	}
}
