// Stands in for the Android native plug-in's dialog results: the button or gesture that closed a
// native dialog (RATED/REMIND/DECLINED are the rate prompt's answers).
public enum AndroidDialogResult { YES, NO, CANCEL, CLICKED, CLOSED, USER_TOUCHED_OUTSIDE_DIALOG_WINDOW, RATED, REMIND, DECLINED }
