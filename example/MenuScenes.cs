/*
 * Builds the menu-side levels in code as a scene file would, and lets a host tap their buttons.
 * Register gives Engine one builder for each level index. The larger builders make their root
 * through Node, which leaves it inactive. They fill in the fields its script reads and wire
 * buttons and toggles to the script's handlers, then activate the root and keep it in a static
 * Root. Press finds an active button under a root by name and invokes its click.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The flow's scenes as a scene file would hold them: each builder makes the root object with the
/// fields its script reads set (on an inactive object, so Awake sees them) and joins the buttons to
/// the script's handlers. Root keeps what was built last, for the host to press buttons.
/// </summary>
public static class MenuScenes
{
    /// <summary>Registers the builders of levels 0, 1, 2, 3 and 5.</summary>
    public static void Register()
    {
        Engine.RegisterLevel(0, "SplashAndroid", SplashScene.Build);
        Engine.RegisterLevel(1, "Menu", MenuScene.Build);
        Engine.RegisterLevel(2, "CustomGame", CustomGameScene.Build);
        Engine.RegisterLevel(3, "CampaignSelect", CampaignSelectScene.Build);
        Engine.RegisterLevel(5, "Credits", CreditsScene.Build);
    }

    /// <summary>Presses the active button of that name under root, as a tap would.</summary>
    public static void Press(Component root, string button)
    {
        // GetComponentsInChildren without includeInactive skips buttons on inactive objects, and
        // of same-named buttons the first found wins; for example, "Achievements" exists both
        // under Buttons and under SignedInButtons.
        Array.Find(root.GetComponentsInChildren<UIButton>(), b => b.name == button).OnClick();
    }

    /// <summary>A new object; a root starts inactive so its scripts wake up once filled in.</summary>
    internal static GameObject Node(string name, Component parent = null)
    {
        var go = new GameObject(name);
        // Unity defers Awake on an inactive object until it is activated, so fields set between
        // Node and SetActive(true) are already in place when the scripts wake; children follow
        // their root's inactive state.
        if (parent == null) { go.SetActive(false); } else { go.transform.parent = parent.transform; }
        return go;
    }

    internal static T Add<T>(Component parent, string name) where T : Component
    {
        return Node(name, parent).AddComponent<T>();
    }

    internal static UIButton Button(Component parent, string name, EventDelegate.Callback onClick)
    {
        var button = Add<UIButton>(parent, name);
        // EventDelegate.Add appends the callback to the button's onClick list, which Press
        // triggers through OnClick.
        EventDelegate.Add(button.onClick, onClick);
        return button;
    }

    /// <summary>A button whose handler is a coroutine taking the pressed object.</summary>
    internal static UIButton Button(MonoBehaviour root, Component parent, string name, Func<GameObject, IEnumerator> onClick)
    {
        // The variable is declared first so that the lambda captures it and reads the assigned
        // button only at click time.
        UIButton button = null;
        // Each press calls onClick again, which makes a fresh enumerator, and runs it as a
        // coroutine on root.
        button = Button(parent, name, () => root.StartCoroutine(onClick(button.gameObject)));
        return button;
    }

    internal static UIToggle Toggle(Component parent, string name, bool value, EventDelegate.Callback onChange)
    {
        var toggle = Add<UIToggle>(parent, name);
        // The initial value is set before the handler is added, so setting it cannot reach the
        // handler during the build.
        toggle.value = value;
        EventDelegate.Add(toggle.onChange, onChange);
        return toggle;
    }
}

/// <summary>Level 0: the Android boot screen.</summary>
public static class SplashScene
{
    public static GUIRootSplashscreenAndroid Root;

    public static void Build()
    {
        // This root is created active, so its Awake runs at once with no fields set.
        Root = new GameObject("GUI Root Splashscreen").AddComponent<GUIRootSplashscreenAndroid>();
    }
}

/// <summary>Level 1: the main menu with its buttons, option toggles and network panel.</summary>
public static class MenuScene
{
    public static GUIRootMenu Root;
    public static GUINetworkServicePanel Panel;

    public static void Build()
    {
        var go = MenuScenes.Node("GUI Root Menu");
        var menu = go.AddComponent<GUIRootMenu>();
        menu.MenuTrack = Resources.Load("Music/Menu") as MusicTrack;
        menu.Content = MenuScenes.Add<UIWidget>(menu, "Content").gameObject;
        // The chained assignment stores the table both in ButtonTable and in the local variable
        // used as the parent of most buttons.
        var buttons = menu.ButtonTable = MenuScenes.Add<UITable>(menu.Content.transform, "Buttons");
        // These buttons use the coroutine overload with menu as host, so each handler receives the
        // pressed button's object.
        MenuScenes.Button(menu, buttons, "Campaign", menu.BTN_Campaign);
        MenuScenes.Button(menu, buttons, "Skirmish", menu.BTN_Skirmish);
        // Outside Content, which stays hidden until the tutorial has been played.
        MenuScenes.Button(menu, menu, "Tutorial", menu.BTN_Tutorial);
        MenuScenes.Button(menu, buttons, "MultiplayerLocal", menu.BTN_MultiplayerLocal);
        // QuickMatch is called with a null argument.
        MenuScenes.Button(buttons, "QuickMatch", () => menu.BTN_QuickMatch(null));
        MenuScenes.Button(buttons, "InviteFriend", menu.BTN_InviteFriend);
        MenuScenes.Button(buttons, "Invitations", menu.BTN_Invitations);
        MenuScenes.Button(buttons, "Achievements", menu.BTN_Achievements);
        MenuScenes.Button(buttons, "Competitions", menu.BTN_Competitions);
        MenuScenes.Button(buttons, "Credits", () => menu.StartCoroutine(menu.BTN_Credits()));
        MenuScenes.Button(buttons, "Quit", menu.BTN_QuitGame);
        // The sound toggles show the opposite of the mute flags: Music is on when Game.MuteMusic
        // is false; the 2D toggle mirrors Game.Use2DMode directly.
        menu.MusicOptionToggle = MenuScenes.Toggle(menu.Content.transform, "Music", !Game.MuteMusic, menu.OnMusicMuteToggleChanged);
        menu.SoundOptionToggle = MenuScenes.Toggle(menu.Content.transform, "Sound", !Game.MuteSFX, menu.OnSFXMuteToggleChanged);
        menu.Use2DModeToggle = MenuScenes.Toggle(menu.Content.transform, "2D", Game.Use2DMode, menu.On2DModeToggleChanged);
        var panel = Panel = MenuScenes.Add<GUINetworkServicePanel>(menu, "Network Panel");
        // The label is added to the SignIn button's own object, so the display name is shown on
        // that button.
        panel.DisplayNameLabel = MenuScenes.Button(panel, "SignIn", panel.BTN_SignIn_Clicked).gameObject.AddComponent<UILabel>();
        // This group holds the buttons for a signed-in user: achievements, leaderboards and sign
        // out.
        var signedIn = (panel.SignedInButtons = MenuScenes.Node("SignedInButtons", panel)).transform;
        MenuScenes.Button(signedIn, "Achievements", panel.BTN_Achievements_Clicked);
        MenuScenes.Button(signedIn, "Leaderboards", panel.BTN_Leaderboards_Clicked);
        MenuScenes.Button(signedIn, "SignOut", panel.BTN_SignOut_Clicked);
        panel.ModalCollider = MenuScenes.Button(panel, "ModalCollider", panel.ModalCollider_Clicked).gameObject;
        // Activation wakes the menu, the panel and their children together, after every field is
        // set; Root is assigned only after that.
        go.SetActive(true);
        Root = menu;
    }
}

/// <summary>Level 2: game setup, with the battle's two warlords' spells as info buttons.</summary>
public static class CustomGameScene
{
    public static GUIRootCustomGame Root;

    public static void Build()
    {
        var go = MenuScenes.Node("GUI Root Custom Game");
        var setup = go.AddComponent<GUIRootCustomGame>();
        setup.HumanIndicatorSprite = Resources.Load("GUI/Human", typeof(Sprite)) as Sprite;
        setup.AIIndicatorSprite = Resources.Load("GUI/AI", typeof(Sprite)) as Sprite;
        setup.Player1HumanIndicator = MenuScenes.Add<UI2DSprite>(setup, "Player1Human");
        setup.Player2HumanIndicator = MenuScenes.Add<UI2DSprite>(setup, "Player2Human");
        setup.Player1OptionsLabel = MenuScenes.Add<UILabel>(setup, "Player1Options");
        setup.Player2OptionsLabel = MenuScenes.Add<UILabel>(setup, "Player2Options");
        (setup.Player1ReadyIndicator = MenuScenes.Node("Player1Ready", setup)).SetActive(false);
        (setup.Player2ReadyIndicator = MenuScenes.Node("Player2Ready", setup)).SetActive(false);
        setup.PlayOrReadyLabel = MenuScenes.Button(setup, "PlayOrReady", setup.BTN_PlayOrReady).gameObject.AddComponent<UILabel>();
        MenuScenes.Button(setup, "Return", setup.BTN_ReturnToMenu);
        // These are the same two warlord assets BattleScene loads, giving one spell button for
        // each rune, in the warlords' order.
        foreach (var path in new[] { "Warlords/Ironclaw", "Warlords/Mistveil" })
        {
            var warlord = Resources.Load(path) as Warlord;
            foreach (var rune in warlord.Runes)
            {
                // Every spell button calls the same handler; the GUISpellWidget on the button
                // carries which rune it shows.
                var widget = MenuScenes.Button(setup, "Spell " + rune.name, setup.BTN_ShowSpellInfoWindow).gameObject.AddComponent<GUISpellWidget>();
                widget.Spell = rune;
            }
        }
        go.SetActive(true);
        Root = setup;
    }
}

/// <summary>Level 3: the campaign list.</summary>
public static class CampaignSelectScene
{
    /// <summary>
    /// These campaign paths are loaded in this order into the list's data.
    /// </summary>
    public static readonly string[] Campaigns = { "Campaigns/Iron Road", "Campaigns/Fog Marches" };
    public static GUICampaignSelect Root;

    public static void Build()
    {
        var go = MenuScenes.Node("GUI Root Campaign Select");
        var select = go.AddComponent<GUICampaignSelect>();
        select.GridList = MenuScenes.Add<TUIGrid>(select, "Grid");
        // The list sits on the grid's object and is linked to that grid through its Grid field.
        select.CampaignList = select.GridList.gameObject.AddComponent<TUIList>();
        select.CampaignList.Grid = select.GridList;
        select.CampaignList.ItemTemplate = Resources.Load("GUI/GUI Campaign List Item", typeof(GUICampaingListItem)) as TUIListItem;
        // Array.ConvertAll keeps the order of Campaigns; a path that loads nothing becomes a null
        // entry.
        select.CampaignList.Data = Array.ConvertAll(Campaigns, path => Resources.Load(path));
        MenuScenes.Button(select, "Return", select.BTN_ReturnToMenu);
        go.SetActive(true);
        Root = select;
    }
}

/// <summary>Level 5: the credits.</summary>
public static class CreditsScene
{
    public static void Build()
    {
        // The credits label is built active and stored nowhere.
        new GameObject("Credits").AddComponent<UILabel>().text = "Credits";
    }
}
