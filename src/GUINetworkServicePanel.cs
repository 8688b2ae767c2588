using UnityEngine;
#if NETWORK_GAMECENTER
using UnityEngine.SocialPlatforms.GameCenter;
#endif

public class GUINetworkServicePanel : MonoBehaviour
{
	public UILabel DisplayNameLabel;
	public GameObject SignedInButtons;
	public GameObject ModalCollider;
	
	private bool _isButtonsVisible;
	
	#region Unity Lifecycle
	public void Start()
	{
		if (SignedInButtons != null)
		{
			SignedInButtons.transform.localScale = Vector3.zero;
		}

		if (ModalCollider != null)
		{
			ModalCollider.SetActive(false);
		}

		Game.Network.AuthenticationChanged += OnAuthenticationChanged;
		OnAuthenticationChanged(Game.Network);
	}

	public void OnDestroy()
	{
		if (Game.Network != null)
		{
			Game.Network.AuthenticationChanged -= OnAuthenticationChanged;
		}
	}
	#endregion // Unity Lifecycle

	#region Button Callbacks
	public void BTN_SignIn_Clicked()
	{
		if (Game.Network.IsSignedIn)
		{
			if (_isButtonsVisible)
				HideButtons();
			else
				ShowButtons();
		}
		else
		{
			Handheld.StartActivityIndicator();
			Game.EnableInput(false);
			Game.Network.SignIn();
		}
	}

	public void BTN_Achievements_Clicked()
	{
		Handheld.StartActivityIndicator();
		Game.EnableInput(false);
		Game.Network.ShowAchievements();
	}

	public void BTN_Leaderboards_Clicked()
	{
		Handheld.StartActivityIndicator();
		Game.EnableInput(false);
		Game.Network.ShowLeaderboards();
	}

	public void BTN_SignOut_Clicked()
	{
		Game.Network.SignOut();
	}

	public void ModalCollider_Clicked()
	{
		HideButtons();
	}
	#endregion

	#region Event Handlers
	private void OnAuthenticationChanged(IGameNetworkService gameNetworkService)
	{
		Handheld.StopActivityIndicator();
		Game.EnableInput(true);

		if (gameNetworkService.IsSignedIn)
		{
			if (DisplayNameLabel != null)
			{
				DisplayNameLabel.text = gameNetworkService.LocalPlayer.DisplayName;
			}
		}
		else
		{
			if (DisplayNameLabel != null)
			{
				DisplayNameLabel.text = string.Format("[{0}]", Localization.Get("SIGN_IN"));
			}

			HideButtons();
		}
	}

	private void HideButtons()
	{
		if (SignedInButtons == null)
		{
			return;
		}
		
		if (_isButtonsVisible)
		{
			TweenScale.Begin(SignedInButtons, 0.1f, Vector3.zero);
			_isButtonsVisible = false;
			ModalCollider.SetActive(false);
		}
	}

	private void ShowButtons()
	{
		if (SignedInButtons == null)
		{
			return;
		}
		
		if (!_isButtonsVisible)
		{
			TweenScale.Begin(SignedInButtons, 0.1f, Vector3.one);
			_isButtonsVisible = true;
			ModalCollider.SetActive(true);
		}
	}
	#endregion // Event Handlers
}
