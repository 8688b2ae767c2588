using System.Collections;
using System.Text;
using UnityEngine;

/// <summary>
/// The game's static hub: brings up the music player and the online service, keeps the settings
/// (PlayerPrefs), and moves between the fixed levels with the mode and sides the next scenes read.
/// Sides: campaign and tutorial put a human (player 1) against the computer, local and online
/// multiplayer two humans; a skirmish plays the sides kept in PlayerPrefs (default human against
/// computer), which the IsPlayer1Human/IsPlayer2Human setters change, so two computers can fight.
/// Every load shows a loader overlay (the video loader while GUIRootLoaderVideo.Video is set) and
/// IsLoading holds until the new level is built; a load asked for during another is dropped.
/// </summary>
public static class Game
{
    #region Constants

    public const int LEVEL_MENU = 1;
    const int LEVEL_CUSTOM_GAME = 2;
    const int LEVEL_CAMPAIGN_SELECT = 3;
    const int LEVEL_BATTLE = 4;
    const string LOADER_PATH = "GUI/GUI Root Loader";
    const string VIDEO_LOADER_PATH = "GUI/GUI Root Loader Video";

    #endregion


    #region Properties

    /// <summary>
    /// Kept across loads; once it is gone (a fresh start) the next scene initialises the game again.
    /// </summary>
    static GameObject _root;
    static bool _isReturningToMenu;
    /// <summary>From the online game's start (versions matched) until the menu loads.</summary>
    static bool _isOnlineGameRunning;
    static GameMode _gameMode;
    static CampaignNode _campaignNode;

    public static bool IsInitialized { get { return _root != null; } }

    /// <summary>The battle's controller while a battle scene runs (set in its Awake, cleared on destroy).</summary>
    public static GameController Controller { get; internal set; }
    public static IGameNetworkService Network { get; private set; }
    public static MusicPlayer MusicPlayer { get; private set; }
    /// <summary>
    /// The mode and node belong to a running game: before Init (or after a fresh start) they
    /// are the defaults.
    /// </summary>
    public static GameMode GameMode { get { return IsInitialized ? _gameMode : GameMode.Campaign; } }
    public static CampaignNode CampaignNode { get { return IsInitialized ? _campaignNode : null; } }
    public static bool IsLoading { get; private set; }
    /// <summary>False while the screen ignores the player (a service overlay is coming up).</summary>
    public static bool IsInputEnabled { get; private set; }

    public static bool IsPlayer1Human { get { return IsHuman(1); } set { SetPref("Player1Human", value); } }
    public static bool IsPlayer2Human { get { return IsHuman(2); } set { SetPref("Player2Human", value); } }

    /// <summary>Two humans sharing one device (local multiplayer or a skirmish of two humans).</summary>
    public static bool IsCustomGameHumanVsHuman
    {
        get { return (GameMode == GameMode.Skirmish || GameMode == GameMode.MultiplayerLocal) && IsPlayer1Human && IsPlayer2Human; }
    }

    /// <summary>
    /// Players sharing a handheld sit face to face, so the board turns to whoever's turn it is.
    /// </summary>
    public static bool FlipScreen { get { return Platforms.IsMobilePlatform; } }

    /// <summary>
    /// The rate prompt is offered to a player who has played the tutorial and has neither rated
    /// nor declined ("dontshowrateagain", which "maybe later" clears).
    /// </summary>
    public static bool CanShowRateAppPopUp
    {
        get { return !Pref("dontshowrateagain") && Pref("HasPlayedTutorial"); }
    }

    public static bool DebugAudio { get { return Pref("DebugAudio"); } }

    /// <summary>Muting sets the music volume to 0, unmuting to 1.</summary>
    public static bool MuteMusic
    {
        get { return Pref("MuteMusic"); }
        set
        {
            SetPref("MuteMusic", value);
            if (MusicPlayer != null) { MusicPlayer.Volume = value ? 0.0f : 1.0f; }
        }
    }

    /// <summary>Muting mutes the Fabric event manager, which then plays no sound effect.</summary>
    public static bool MuteSFX
    {
        get { return Pref("MuteSFX"); }
        set
        {
            SetPref("MuteSFX", value);
            Fabric.EventManager.Instance.Muted = value;
        }
    }

    public static bool Use2DMode { get { return Pref("Use2DMode"); } set { SetPref("Use2DMode", value); } }

    #endregion


    #region Methods

    /// <summary>
    /// Creates the music player (volume from MuteMusic) and the online service, joins the
    /// service's events and starts it; mutes the sound effects by MuteSFX.
    /// </summary>
    public static void Init()
    {
        _root = new GameObject("Game");
        Object.DontDestroyOnLoad(_root);
        IsLoading = false;
        IsInputEnabled = true;
        _isReturningToMenu = false;
        _isOnlineGameRunning = false;
        _gameMode = GameMode.Campaign;
        _campaignNode = null;

        MusicPlayer = new MusicPlayer("Music");
        MusicPlayer.Volume = MuteMusic ? 0.0f : 1.0f;
        Fabric.EventManager.Instance.Muted = MuteSFX;

        Network = new GooglePlayGames();
        Network.GameStarted += OnGameStarted;
        Network.PacketReceived += OnPacketReceived;
        Network.Disconnected += OnDisconnected;
        Network.PlayerDisconnected += OnPlayerDisconnected;
        Network.JoinGameFailed += OnJoinGameFailed;
        Network.Init();
    }

    public static void EnableInput(bool enable)
    {
        IsInputEnabled = enable;
    }

    /// <summary>
    /// Leaves a running online game (the other side sees the opponent leave); leaving so is no
    /// lost connection.
    /// </summary>
    public static void LoadMenu()
    {
        _campaignNode = null;
        _isOnlineGameRunning = false;
        if (Network.IsInMatch) { Network.LeaveGame(); }
        LoadLevel(LEVEL_MENU);
    }

    /// <summary>
    /// A locked campaign is not loaded; otherwise its next node is played from the setup screen.
    /// </summary>
    public static void LoadCampaign(Campaign campaign)
    {
        if (!campaign.IsUnlocked) { return; }
        _gameMode = GameMode.Campaign;
        _campaignNode = campaign.NextNode;
        LoadLevel(LEVEL_CUSTOM_GAME);
    }

    public static void LoadBattleground()
    {
        LoadLevel(LEVEL_BATTLE);
    }

    public static void PlayCampaign()
    {
        Play(GameMode.Campaign, LEVEL_CAMPAIGN_SELECT);
    }

    public static void PlaySkirmish()
    {
        Play(GameMode.Skirmish, LEVEL_CUSTOM_GAME);
    }

    /// <summary>
    /// Starting the tutorial counts as having played it (the menu then shows at once).
    /// </summary>
    public static void PlayTutorial()
    {
        SetPref("HasPlayedTutorial", true);
        PlayerPrefs.Save();
        Play(GameMode.Tutorial, LEVEL_BATTLE);
    }

    public static void PlayMultiplayerLocal()
    {
        Play(GameMode.MultiplayerLocal, LEVEL_CUSTOM_GAME);
    }

    public static void UnloadUnusedAssets(float delay)
    {
        TaskManager.StartTask(UnloadRoutine(delay));
    }

    public static void Quit()
    {
        PlayerPrefs.Save();
        Application.Quit();
    }

    static void Play(GameMode mode, int level)
    {
        _gameMode = mode;
        _campaignNode = null;
        LoadLevel(level);
    }

    static bool Pref(string key) { return PlayerPrefs.GetInt(key, 0) == 1; }

    static void SetPref(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }

    static bool IsHuman(int player)
    {
        switch (GameMode)
        {
        case GameMode.Skirmish:
            return PlayerPrefs.GetInt("Player" + player + "Human", player == 1 ? 1 : 0) == 1;
        case GameMode.MultiplayerLocal:
        case GameMode.Multiplayer:
            return true;
        default:
            return player == 1;
        }
    }

    static void LoadLevel(int index)
    {
        if (IsLoading) { return; }
        IsLoading = true;
        var loader = Resources.Load(GUIRootLoaderVideo.Video != null ? VIDEO_LOADER_PATH : LOADER_PATH);
        if (loader != null) { Object.DontDestroyOnLoad(Object.Instantiate(loader)); }
        TaskManager.StartTask(LoadRoutine(index));
    }

    /// <summary>
    /// One frame for the overlay to start, the load, and one frame for the new level to be built.
    /// </summary>
    static IEnumerator LoadRoutine(int index)
    {
        yield return null;
        Application.LoadLevel(index);
        yield return null;
        IsLoading = false;
    }

    static IEnumerator UnloadRoutine(float delay)
    {
        yield return new WaitForSeconds(delay);
        System.GC.Collect();
    }

    #endregion


    #region Network Events

    static void OnGameStarted()
    {
        Handheld.StopActivityIndicator();
        EnableInput(true);
        _isOnlineGameRunning = true;
        Play(GameMode.Multiplayer, LEVEL_CUSTOM_GAME);
    }

    /// <summary>
    /// A UserName packet carries its sender's name as UTF-8; a PlayerReady packet its ready flag.
    /// </summary>
    static void OnPacketReceived(GameNetworkPacket packet)
    {
        if (packet.Sender == null) { return; }
        switch (packet.Type)
        {
        case PacketType.UserName:
            packet.Sender.UserName = Encoding.UTF8.GetString(packet.GetBytes());
            break;
        case PacketType.PlayerReady:
            packet.Sender.IsReady = packet.ReadBool();
            break;
        }
    }

    /// <summary>
    /// Told only for a running online game: a room left on purpose, or after the service's own
    /// version dialog, or before the game started, ends quietly.
    /// </summary>
    static void OnDisconnected()
    {
        if (_isOnlineGameRunning) { ReturnToMenu("DISCONNECTED"); }
    }

    static void OnPlayerDisconnected()
    {
        ReturnToMenu("PLAYER_LEFT");
    }

    static void OnJoinGameFailed(string status)
    {
        Handheld.StopActivityIndicator();
        EnableInput(true);
        ReturnToMenu("JOIN_FAILED");
    }

    /// <summary>
    /// Tells the player why the online game ended and loads the menu once the message is closed.
    /// Only the first of several causes (a peer leaving also closes the room) is told.
    /// </summary>
    static void ReturnToMenu(string reason)
    {
        if (_isReturningToMenu) { return; }
        _isReturningToMenu = true;
        GUINativeDialog.Show(Localization.Get(reason + "_HEADER"), Localization.Get(reason + "_BODY"), () =>
        {
            _isReturningToMenu = false;
            LoadMenu();
        });
    }

    #endregion
}
