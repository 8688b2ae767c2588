/*
 * Single modal message dialog shared through static state. Every Show overload funnels into the
 * full one, which loads the prefab on first use, sets the header, body and button labels, shows
 * either OK or Yes and No, and stores both callbacks. Only the latest callbacks are kept, so a
 * second Show before a button press replaces the first one's. The button handlers hide the dialog,
 * clear both callbacks and then run the matching one.
 */
using UnityEngine;
using System;

public class GUIMessageDialog : MonoBehaviour
{
	public enum ButtonType
	{
		OK,
		YesNo
	}

	#region Constants
	private const string RESOURCE_PATH = "GUI/GUI Message Dialog";
	#endregion // Constants

	#region Editor Fields
	public UILabel				HeaderLabel;
	public UILabel				BodyLabel;
	public TUIGrid				ButtonGrid;
	public GameObject			OKButton;
	public GameObject			YesButton;
	public GameObject			NoButton;
	public UILabel				OKButtonLabel;
	public UILabel				YesButtonLabel;
	public UILabel				NoButtonLabel;
	#endregion // Editor Fields

	#region Methods
	/// <summary>
	/// Is the modal dialog visible?
	/// </summary>
	public static bool IsVisible
	{
		// False before the first Show and while the dialog's object or any parent is inactive.
		get { return _instance != null && _instance.gameObject.activeInHierarchy; }
	}

	private static GUIMessageDialog _instance;
	private static Action _acceptedCallback;
	private static Action _rejectedCallback;

	public static void Show(string header, string body)
	{
		Show(header, body, null);
	}

	public static void Show(string header, string body, Action acceptedCallback)
	{
		Show(header, body, GUIMessageDialog.ButtonType.OK, acceptedCallback, null);
	}

	public static void Show(string header, string body, GUIMessageDialog.ButtonType buttonType, Action acceptedCallback)
	{
		Show(header, body, buttonType, acceptedCallback, null);
	}

	public static void Show(string header, string body, string yesButton, string noButton, Action acceptedCallback)
	{
		// The OK label is left empty because only Yes and No are shown.
		Show(header, body, GUIMessageDialog.ButtonType.YesNo, string.Empty, yesButton, noButton, acceptedCallback, null);
	}

	public static void Show(string header, string body, GUIMessageDialog.ButtonType buttonType, Action acceptedCallback, Action rejectedCallback)
	{
		// Button labels come from localization keys and are upper-cased.
		Show(header, body, buttonType, Localization.Get("GENERIC_OK").ToUpper(), Localization.Get("GENERIC_YES").ToUpper(), Localization.Get("GENERIC_NO").ToUpper(), acceptedCallback, rejectedCallback);
	}

	public static void Show(string header, string body, GUIMessageDialog.ButtonType buttonType, string okButton, string yesButton, string noButton, Action acceptedCallback, Action rejectedCallback)
	{
		if (_instance == null)
		{
			_instance = Instantiate(Resources.Load(RESOURCE_PATH, typeof(GUIMessageDialog))) as GUIMessageDialog;
			if (_instance == null)
			{
				Debug.LogError("Missing prefab for GUIMessageDialog!");
				return;
			}
		}

		_instance.HeaderLabel.text = header;
		_instance.BodyLabel.text = body;
		// OK and the Yes/No pair are exclusive. Labels are set on all three buttons even when
		// hidden.
		_instance.OKButton.SetActive(buttonType == ButtonType.OK);
		_instance.OKButtonLabel.text = okButton;
		_instance.YesButton.SetActive(buttonType == ButtonType.YesNo);
		_instance.YesButtonLabel.text = yesButton;
		_instance.NoButton.SetActive(buttonType == ButtonType.YesNo);
		_instance.NoButtonLabel.text = noButton;
		// Re-laid after the button visibility changes above.
		_instance.ButtonGrid.Reposition();

		_acceptedCallback = acceptedCallback;
		_rejectedCallback = rejectedCallback;

		_instance.gameObject.SetActive(true);
	}

	/// <summary>
	/// Hides the message.
	/// </summary>
	public static void Hide()
	{
		_instance.gameObject.SetActive(false);
	}
	#endregion // Methods

	#region Button Handlers
	/// <summary>
	/// Button callback for OK / Yes button.
	/// </summary>
	public void BTN_OK()
	{
		// The dialog is hidden and its callbacks cleared before the callback runs, so the callback
		// may call Show again with callbacks of its own.
		Hide();
		var accepted = _acceptedCallback;
		_acceptedCallback = null;
		_rejectedCallback = null;
		if (accepted != null)
		{
			accepted();
		}
	}

	/// <summary>
	/// Button callback for No button.
	/// </summary>
	public void BTN_No()
	{
		Hide();
		// Same order as BTN_OK, but runs the rejected callback; the accepted one is dropped.
		var rejected = _rejectedCallback;
		_acceptedCallback = null;
		_rejectedCallback = null;
		if (rejected != null)
		{
			rejected();
		}
	}
	#endregion // Button Handlers
}
