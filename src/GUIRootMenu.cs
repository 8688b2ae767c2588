/*
 * Runs the main menu. Awake starts the music and hides Content until the tutorial has been played.
 * Start fades Content in and, the first time the menu runs in the process, offers the rating
 * dialog, then sets _isStarted. Game-mode buttons fade Content out before switching scenes. Online
 * buttons require sign-in, then block input and show the activity indicator, which
 * OnApplicationFocus clears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UIRoot))]
public class GUIRootMenu : MonoBehaviour
{
#region Properties

    /// <summary>
    /// Static, so it keeps its value when the menu scene loads again in the same run.
    /// </summary>
    static bool _isFirstTimeRun = true;

    public MusicTrack MenuTrack;
    public GameObject Content;
    public UIToggle MusicOptionToggle;
    public UILabel MusicOptionToggleLabel;
    public UIToggle SoundOptionToggle;
    public UIToggle Use2DModeToggle;
    public UILabel VersionLabel;
    public UITable ButtonTable;

    bool _isStarted;

#endregion


#region Lifecycle

    /// <summary>
    /// Waits as long as the fade lasts, so callers change scene only after Content has faded out.
    /// </summary>
    IEnumerator TweenOut()
    {
        TweenAlpha.Begin(Content, 0.4f, 0.0f);
        yield return new WaitForSeconds(0.4f);
    }

    /// <summary>
    /// Returns the sign-in state. When signed out it also shows a dialog whose confirm button calls
    /// SignIn, and returns false, so the calling button does nothing on this press.
    /// </summary>
    bool IsSignedIn()
    {
        if (!Game.Network.IsSignedIn)
        {
            var header = string.Format(Localization.Get("SIGN_IN_REQUIRED_HEADER"), Game.Network.ServiceName);
            var message = string.Format(Localization.Get("SIGN_IN_REQUIRED_MESSAGE"), Game.Network.ServiceName);
            GUINativeDialog.Show(header, message, Localization.Get("SIGN_IN").ToUpper(), Localization.Get("BTN_CANCEL"), Game.Network.SignIn);
        }
        return Game.Network.IsSignedIn;
    }

    /// <summary>
    /// RATED and DECLINED both store 1 under dontshowrateagain. REMIND stores the current UTC ticks
    /// as the first-launch value and stores 0. Save runs for every result.
    /// </summary>
    void OnRatePopUpClose(AndroidDialogResult result)
    {
        switch (result)
        {
        case AndroidDialogResult.RATED:
            PlayerPrefs.SetInt("dontshowrateagain", 1);
            break;
        case AndroidDialogResult.REMIND:
            PlayerPrefs.SetString("date_firstlaunch", string.Format("{0}", DateTime.UtcNow.Ticks));
            PlayerPrefs.SetInt("dontshowrateagain", 0);
            break;
        case AndroidDialogResult.DECLINED:
            PlayerPrefs.SetInt("dontshowrateagain", 1);
            break;
        }
        PlayerPrefs.Save();
    }

    void SetActive(IEnumerable<Transform> transforms, bool on)
    {
        foreach (var t in transforms) { t.gameObject.SetActive(on); }
    }

    public void Awake()
    {
        if (!Game.IsInitialized) { Game.Init(); }
        Game.MusicPlayer.Play(MenuTrack);
        // A player who has not yet played the tutorial gets an inactive Content.
        if (PlayerPrefs.GetInt("HasPlayedTutorial", 0) == 0) { Content.SetActive(false); }
    }

    public IEnumerator Start()
    {
        // After a 0.4 s delay the 1.5 s fade runs, and the 1.6 s wait lets it finish before the
        // rate dialog appears.
        yield return new WaitForSeconds(0.4f);
        TweenAlpha.Begin(Content, 1.5f, 1.0f);
        yield return new WaitForSeconds(1.6f);

        if (_isFirstTimeRun)
        {
            _isFirstTimeRun = false;

            // Rate Application
            if (Game.CanShowRateAppPopUp)
            {
                GUIDialog.Show(
                    Localization.Get("RATE_HEADER"), 
                    Localization.Get("RATE_DESCRIPTION"),
                    OnRatePopUpClose,
                    Localization.Get("RATE_NO_THANKS").ToUpper(),
                    Localization.Get("RATE_MAYBE_LATER").ToUpper(),
                    Localization.Get("RATE_RATE_IT_NOW").ToUpper()
                );
            }
        }

        // Toggle events raised before this point are ignored, so they cannot change Game's
        // settings during startup.
        _isStarted = true;
    }

    public void Update()
    {
        // Escape quits only while no message dialog is visible.
        if (Input.GetKeyUp(KeyCode.Escape) && !GUIMessageDialog.IsVisible) { Game.Quit(); }
    }

    public void OnApplicationFocus(bool focus)
    {
        // Runs on every focus change, gained or lost, undoing the indicator and input block set by
        // the sign-in-gated buttons.
        Handheld.StopActivityIndicator();
        Game.EnableInput(true);
    }


    public IEnumerator BTN_Campaign(GameObject sender)
    {
        yield return StartCoroutine(TweenOut());
        Game.PlayCampaign();
    }

    public IEnumerator BTN_Skirmish(GameObject sender)
    {
        yield return StartCoroutine(TweenOut());
        Game.PlaySkirmish();
    }

    public IEnumerator BTN_Tutorial(GameObject sender)
    {
        yield return StartCoroutine(TweenOut());
        Game.PlayTutorial();
    }

    public void BTN_QuickMatch(GameObject sender)
    {
        if (IsSignedIn())
        {
            // Input stays off and the indicator stays up until OnApplicationFocus clears them.
            Handheld.StartActivityIndicator();
            Game.EnableInput(false);
            Game.Network.StartQuickGame();
        }
    }

    public void BTN_InviteFriend()
    {
        if (IsSignedIn())
        {
            Handheld.StartActivityIndicator();
            Game.EnableInput(false);
            Game.Network.InvitePlayers();
        }
    }

    public void BTN_Invitations()
    {
        if (IsSignedIn())
        {
            Handheld.StartActivityIndicator();
            Game.EnableInput(false);
            Game.Network.ShowInvitations();
        }
    }

    public IEnumerator BTN_MultiplayerLocal(GameObject sender)
    { 
        yield return StartCoroutine(TweenOut());
        Game.PlayMultiplayerLocal();
    }

    public IEnumerator BTN_Credits()
    {
        yield return StartCoroutine(TweenOut());
        Application.LoadLevel("Credits");
    }

    public void BTN_Achievements()
    {
        if (IsSignedIn())
        {
            Handheld.StartActivityIndicator();
            Game.EnableInput(false);
            Game.Network.ShowAchievements();
        }
    }

    public void BTN_Competitions()
    {
        GUICompetitionDialog.Show();
    }

    public void BTN_QuitGame()
    {
        Game.Quit();
    }

    public void OnMusicMuteToggleChanged()
    {
        if (!_isStarted) { return; }
        
        // A checked toggle means music is on, so its value is inverted into the mute flag.
        Game.MuteMusic = !UIToggle.current.value;
    }

    public void OnSFXMuteToggleChanged()
    {
        if (!_isStarted) { return; }
        
        Game.MuteSFX = !UIToggle.current.value;
    }

    public void On2DModeToggleChanged()
    {
        if (!_isStarted) { return; }
        
        // Unlike the mute toggles, this value maps directly.
        Game.Use2DMode = UIToggle.current.value;
    }

#endregion
}
