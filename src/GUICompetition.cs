/*
 * Inline competition sign-up panel. BTN_Register validates the entered email, then registers it
 * when the competition is not yet enabled and updates it otherwise. Start subscribes to
 * CompetitionManager's login and email events and, if already enabled, shows the stored email and
 * logs in. OnDestroy removes the same two handlers, so Start and OnDestroy must stay paired.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

#region Playmaker
using HutongGames.PlayMaker;
using Tooltip = HutongGames.PlayMaker.TooltipAttribute;
#endregion

public class GUICompetition : MonoBehaviour
{
	#region Editor Fields
	[SerializeField]
	private UILabel _description;

	[SerializeField]
	private UIInput _textField;

	[SerializeField]
	private UIButton _acceptButton;

	[SerializeField]
	private UILabel _acceptButtonLabel;

	[SerializeField]
	private UIButton _readMoreButton;
	#endregion // Editor Fields

	public void BTN_Register()
	{
		// An empty or malformed address shows an error dialog and tints the field red. The red
		// stays until a valid submit resets it to black.
		if (string.IsNullOrEmpty(_textField.value) || !CompetitionManager.IsValidEmail(_textField.value))
		{
			GUIMessageDialog.Show("Invalid email address", "Your email address is invalid. Please enter a valid address.");
			_textField.defaultColor = Color.red;
			return;
		}

		_textField.defaultColor = Color.black;

		if (!CompetitionManager.IsEnabled)
		{
			// Register is called with null success and failure callbacks, so this panel gets no
			// direct result from it.
			CompetitionManager.Register(_textField.value, null, null);
		}
		else
		{
			CompetitionManager.UpdateEmail(_textField.value);
		}
	}

	public void BTN_ReadMore()
	{
	}

	private void OnCompetitionEmailChanged(string email)
	{
		_textField.value = email;
	}

	private void OnCompetitionLogin(bool success)
	{
		if (success)
		{
			_acceptButtonLabel.text = "Change";
		}
	}

	#region Unity Lifecycle
	public void Start()
	{
		CompetitionManager.LoginEvent += OnCompetitionLogin;
		CompetitionManager.EmailUpdated += OnCompetitionEmailChanged;

		if (CompetitionManager.IsEnabled)
		{
			_textField.value			= CompetitionManager.Email;
			_acceptButtonLabel.text		= "Change";
			CompetitionManager.Login(null, null);
		}
	}

	public void OnDestroy()
	{
		CompetitionManager.LoginEvent -= OnCompetitionLogin;
		CompetitionManager.EmailUpdated -= OnCompetitionEmailChanged;
	}
	#endregion // Unity Lifecycle
}
