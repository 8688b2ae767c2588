using System;

/// <summary>
/// The rate prompt as a native dialog: its yes button rates now, its no button declines and its
/// neutral button is "maybe later". The callback gets RATED for yes, DECLINED for no and REMIND
/// for any other way the dialog closes (neutral, back, touching outside).
/// </summary>
public static class GUIDialog
{
	public static void Show(string title, string message, Action<AndroidDialogResult> callback, string noThanks, string maybeLater, string rateNow)
	{
		AndroidDialog dialog = AndroidDialog.Create(title, message, rateNow, noThanks, maybeLater);
		dialog.ActionComplete += result =>
		{
			if (callback == null)
			{
				return;
			}
			switch (result)
			{
			case AndroidDialogResult.YES:
				callback(AndroidDialogResult.RATED);
				break;
			case AndroidDialogResult.NO:
				callback(AndroidDialogResult.DECLINED);
				break;
			default:
				callback(AndroidDialogResult.REMIND);
				break;
			}
		};
	}
}
