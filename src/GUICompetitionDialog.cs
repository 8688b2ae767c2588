/*
 * Modal competition sign-up dialog, created once from a Resources prefab by the static Show and
 * reactivated on later calls. Each OnEnable resets the header, terms text and email field
 * depending on whether the competition is already enabled, shows only Close, and hooks the input's
 * change event, which OnDisable removes. Editing the email swaps Close for Confirm and Cancel
 * while the text differs from the stored email. Confirm validates the address, registers or
 * updates it, then hides the dialog.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

#region Playmaker
using HutongGames.PlayMaker;
using Tooltip = HutongGames.PlayMaker.TooltipAttribute;
#endregion

public class GUICompetitionDialog : MonoBehaviour
{
	#region Constants
	private const string RESOURCE_PATH = "GUI/UI-CompetitionDialog";
	#endregion // Constants

	#region Editor Fields
	[SerializeField]
	private UILabel _headerLabel;

	[SerializeField]
	private UILabel _termsAndConditionsLabel;

	[SerializeField]
	private UILabel _competitionRulesLabel;

	[SerializeField]
	private UIInput _textField;

	[SerializeField]
	private UIButton _closeButton;

	[SerializeField]
	private UIButton _confirmButton;

	[SerializeField]
	private UIButton _cancelButton;

	[SerializeField]
	private UILabel _confirmButtonLabel;

	[SerializeField]
	private TUIGrid _buttonGrid;
	#endregion

	#region Methods
	private static GUICompetitionDialog _instance;
	public static void Show()
	{
		if (_instance == null)
		{
			// The clone is kept in _instance, so later calls reuse the same dialog instead of
			// loading the prefab again.
			_instance = Instantiate(Resources.Load(RESOURCE_PATH, typeof(GUICompetitionDialog))) as GUICompetitionDialog;
			if (_instance == null)
			{
				Debug.LogError("Missing prefab for GUICompetitionDialog!");
				return;
			}
		}

		_instance.SetGameObjectActive(true);
	}

	private void OnTextFieldChanged()
	{
		// Compares against the stored email, so typing the original address back hides Confirm and
		// Cancel and restores Close.
		bool modified = UIInput.current.value != CompetitionManager.Email;
		_closeButton.SetGameObjectActive(!modified);
		_confirmButton.SetGameObjectActive(modified);
		_cancelButton.SetGameObjectActive(modified);

		if (CompetitionManager.IsEnabled)
		{
			_confirmButtonLabel.text = "update";
		}
		else
		{
			_confirmButtonLabel.text = "sign up";
		}

		// Re-lays the grid after buttons were shown or hidden above.
		_buttonGrid.Reposition();
	}
	#endregion

	#region Button Callbacks
	public void BTN_Close()
	{
		gameObject.SetActive(false);
	}

	public void BTN_Confirm()
	{
		if (string.IsNullOrEmpty(_textField.value) || !CompetitionManager.IsValidEmail(_textField.value))
		{
			GUIMessageDialog.Show("Invalid email address", "Your email address is invalid. Please enter a valid address.");
			_textField.defaultColor = Color.red;
			return;
		}

		_textField.defaultColor = Color.black;

		if (!CompetitionManager.IsEnabled)
		{
			// On a registration error, the message dialog's OK callback reopens this dialog
			// through Show so the address can be re-entered. On success the message shows the
			// stored email.
			CompetitionManager.Register(_textField.value,
				result => GUIMessageDialog.Show("Success!", string.Format("You are now signed up for The Astonishing competitions with the email address\n\n[b]{0}[/b]", CompetitionManager.Email)),
				error => GUIMessageDialog.Show("Error", error.GenerateErrorReport(), Show));
		}
		else
		{
			CompetitionManager.UpdateEmail(_textField.value);
			// The success message reads CompetitionManager.Email right after UpdateEmail, so it
			// shows whatever address the manager holds at that moment.
			GUIMessageDialog.Show("Success!", string.Format("You are now signed up for The Astonishing competitions with the email address\n\n[b]{0}[/b]", CompetitionManager.Email));
		}

		// The dialog hides here in both branches, including right after Register is called.
		gameObject.SetActive(false);
	}
	
	public void BTN_Cancel()
	{
		gameObject.SetActive(false);
	}

	public void BTN_TermsAndConditions()
	{
		Application.OpenURL("http://www.game-studio.example/astonishing-game-terms/");
	}

	public void BTN_CompetitionRules()
	{
		Application.OpenURL("http://www.game-studio.example/astonishing-game-prizes");
	}
	#endregion

	#region Unity Lifecycle
	public void OnEnable()
	{
		if (Platforms.IsMobilePlatform)
		{
			_competitionRulesLabel.text = "Tap here to read the competition rules";
		}
		else
		{
			_competitionRulesLabel.text = "Click here to read the competition rules";
		}

		if (CompetitionManager.IsEnabled)
		{
			_headerLabel.text = "You are signed up for The Astonishing competitions with the email below!";
			_textField.value = CompetitionManager.Email;
			_termsAndConditionsLabel.text = "When you signed up, you agreed to the";
			_termsAndConditionsLabel.GetComponentInParent<UITable>().Reposition();
		}
		else
		{
			_headerLabel.text = "Sign up for The Astonishing competitions to win concert tickets and grand prizes!";
			_textField.value = "<insert email>";
			_termsAndConditionsLabel.text = "When signing up you agree to the";
			_termsAndConditionsLabel.GetComponentInParent<UITable>().Reposition();
		}

		_closeButton.SetGameObjectActive(true);
		_confirmButton.SetGameObjectActive(false);
		_cancelButton.SetGameObjectActive(false);
		_buttonGrid.Reposition();

		// Hooked after the field value is set above, so that assignment does not run
		// OnTextFieldChanged. OnDisable removes it, keeping one attachment per enable.
		EventDelegate.Add(_textField.onChange, OnTextFieldChanged);
	}

	public void OnDisable()
	{
		EventDelegate.Remove(_textField.onChange, OnTextFieldChanged);
	}
	#endregion // Unity Lifecycle
}
