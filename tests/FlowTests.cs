/*
 * Walks the game's screens through a scripted engine loop: boot, menu buttons and options, music,
 * custom-game setup offline and online, campaign selection, dialogs and loading overlays. xUnit
 * builds a new instance per test, so the constructor rebuilds the shared Engine world and the
 * static flags each time. The helpers read private fields by reflection and wrap common input.
 * Tests advance time with Step, Run or RunUntil, then assert on level names, Game flags,
 * PlayerPrefs and widgets.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using R = AndroidDialogResult;

public class FlowTests
{
	/// <summary>
	/// Sets baselines that a test may override. Level 4 is "Battle" with an empty builder, and the
	/// storage path and OBB name are set. The tutorial counts as played and this is not a first
	/// run; the tutorial and rate-prompt tests flip those two flags.
	/// </summary>
	public FlowTests()
	{
		Engine.Reset();
		MenuScenes.Register();
		Engine.RegisterLevel(4, "Battle", () => { });
		GooglePlayDownloader.ExternalStoragePath = "/sd";
		GooglePlayDownloader.MainOBBFile = "main.obb";
		GooglePlayDownloader.FetchCount = 0;
		GUIRootLoaderVideo.Video = null;
		PlayerPrefs.SetInt("HasPlayedTutorial", 1);
		FirstRun(false);
	}

	const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
	/// <summary>
	/// Pass of only for instance fields. A misspelt name makes GetField return null, so the call
	/// throws a NullReferenceException.
	/// </summary>
	static object Hidden(System.Type type, string field, object of = null) => type.GetField(field, Any).GetValue(of);
	static void FirstRun(bool first) => typeof(GUIRootMenu).GetField("_isFirstTimeRun", Any).SetValue(null, first);
	/// <summary>
	/// Returns the first live Engine object carrying a T, or null. Tests keep the result and
	/// compare it with null later, which relies on UnityEngine.Object equality reporting a
	/// destroyed component as null.
	/// </summary>
	static T Find<T>() => ((List<GameObject>)Hidden(typeof(Engine), "objects")).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
	static GUIMessageDialog Dialog => (GUIMessageDialog)Hidden(typeof(GUIMessageDialog), "_instance");
	static AudioSource[] Sources(MusicPlayer player) => (AudioSource[])Hidden(typeof(MusicPlayer), "_sources", player);
	/// <summary>
	/// The nested initializer sets AudioClip on the Track object that MusicTrack already holds; it
	/// creates no new one.
	/// </summary>
	static MusicTrack Track(string clip) => new MusicTrack { Track = { AudioClip = (AudioClip)Resources.Load(clip, typeof(AudioClip)) } };
	static string[] Labels(GUIRootCustomGame s) => new[] { s.Player1OptionsLabel.text, s.Player2OptionsLabel.text, s.PlayOrReadyLabel.text };
	/// <summary>
	/// Loads the menu and runs 2.1 s, after which the menu track is playing. A second call within a
	/// test reloads the menu.
	/// </summary>
	static GUIRootMenu Menu() { Engine.LoadLevel(1); Engine.Run(2.1f); return MenuScene.Root; }
	/// <summary>
	/// Waits up to 3 s for the level with loading done, then steps once so the new scene gets a
	/// frame before its widgets are read.
	/// </summary>
	static void Go(string level) { Assert.True(Engine.RunUntil(() => Engine.LoadedLevelName == level && !Game.IsLoading, 3f)); Engine.Step(); }
	/// <summary>
	/// Holds the key down for one frame and up for the next, so it is seen pressed once and left
	/// released.
	/// </summary>
	static void Tap(KeyCode key) { Engine.SetKey(key, true); Engine.Step(); Engine.SetKey(key, false); Engine.Step(); }

	[Fact]
	public void Boot_FetchesFileOpensMenu_QuitsWithoutStorage()
	{
		// Boot starts without an OBB file name; across this boot and the reload below, FetchCount
		// ends at 1.
		GooglePlayDownloader.MainOBBFile = null;
		Engine.LoadLevel(0);
		Assert.True(ImmersiveMode.Instance.IsEnabled);
		Engine.Run(0.6f);
		Assert.Equal("SplashAndroid", Engine.LoadedLevelName);
		Assert.True(Engine.RunUntil(() => Engine.LoadedLevelName == "Menu", 1f));
		Engine.LoadLevel(0);
		Engine.Step();
		Assert.True(Engine.LoadedLevelName == "Menu" && GooglePlayDownloader.FetchCount == 1);
		Assert.False(Engine.ActivityIndicator || Engine.QuitCalled);
		// Without external storage, boot calls quit.
		GooglePlayDownloader.ExternalStoragePath = null;
		Engine.LoadLevel(0);
		Engine.Step();
		Assert.True(Engine.QuitCalled);
	}

	[Fact]
	public void Menu_SkirmishFadesOutToSetupHumanVsComputer()
	{
		var menu = Menu();
		MenuScenes.Press(menu, "Skirmish");
		Engine.Run(0.2f);
		Assert.Equal("Menu", Engine.LoadedLevelName);
		// 0.2 s after the press the menu is still loaded and its content is mid-fade.
		Assert.InRange(menu.Content.GetComponent<UIWidget>().alpha, 0.3f, 0.7f);
		Go("CustomGame");
		Assert.True(Game.GameMode == GameMode.Skirmish && Game.IsPlayer1Human && !Game.IsPlayer2Human);
	}

	[Theory]
	[InlineData("Campaign", "CampaignSelect", GameMode.Campaign, false)]
	[InlineData("MultiplayerLocal", "CustomGame", GameMode.MultiplayerLocal, true)]
	public void Menu_ButtonsOpenSceneWithModeAndSides(string button, string level, GameMode mode, bool secondHuman)
	{
		MenuScenes.Press(Menu(), button);
		Go(level);
		Assert.True(Game.GameMode == mode && Game.IsPlayer1Human && Game.IsPlayer2Human == secondHuman);
	}

	[Fact]
	public void Menu_QuitQuitsAndCreditsOpensCredits()
	{
		var menu = Menu();
		MenuScenes.Press(menu, "Quit");
		Assert.True(Engine.QuitCalled);
		MenuScenes.Press(menu, "Credits");
		Assert.True(Engine.RunUntil(() => Engine.LoadedLevelName == "Credits", 1f));
	}

	[Fact]
	public void Menu_FocusEnablesInput_EscapeQuitsUnlessDialog()
	{
		Menu();
		Handheld.StartActivityIndicator();
		Game.EnableInput(false);
		Engine.SetFocus(true);
		Assert.True(!Engine.ActivityIndicator && Game.IsInputEnabled);
		GUIMessageDialog.Show("Header", "Body");
		// Escape is ignored while a dialog is open, and it quits once OK has closed the dialog.
		Tap(KeyCode.Escape);
		Assert.False(Engine.QuitCalled);
		MenuScenes.Press(Dialog, "OK");
		Tap(KeyCode.Escape);
		Assert.True(Engine.QuitCalled);
	}

	[Fact]
	public void Menu_HiddenAndUnpromptedUntilTutorialPlayed()
	{
		// On a first run before the tutorial, the menu content is hidden and no rate prompt
		// appears. After the tutorial battle, the reloaded menu shows its content.
		PlayerPrefs.SetInt("HasPlayedTutorial", 0);
		FirstRun(true);
		var menu = Menu();
		Assert.True(!menu.Content.activeSelf && AndroidDialog.Current == null);
		MenuScenes.Press(menu, "Tutorial");
		Go("Battle");
		Assert.True(Game.GameMode == GameMode.Tutorial && Menu().Content.activeSelf);
	}

	[Theory]
	[InlineData(R.YES, 1)]
	[InlineData(R.NO, 1)]
	[InlineData(R.CANCEL, 0)]
	public void Menu_RatePromptOncePerRunKeepsAnswer(R answer, int dontShowAgain)
	{
		FirstRun(true);
		Menu();
		var prompt = AndroidDialog.Current;
		Assert.Equal("Enjoying the game?|RATE IT NOW|MAYBE LATER", string.Join("|", prompt.Title, prompt.Yes, prompt.Neutral));
		prompt.Answer(answer);
		// YES and NO store 1, while CANCEL stores 0 and is the only answer that writes
		// date_firstlaunch. The -1 default proves the key was written, and reopening the menu in
		// the same run shows no prompt.
		Assert.Equal(dontShowAgain, PlayerPrefs.GetInt("dontshowrateagain", -1));
		Assert.Equal(answer == R.CANCEL, PlayerPrefs.GetString("date_firstlaunch", "") != "");
		Menu();
		Assert.True(AndroidDialog.Current == null);
	}

	[Fact]
	public void Menu_PlaysTrack_TogglesKeepSettings()
	{
		Engine.LoadLevel(1);
		var menu = MenuScene.Root;
		// The toggles flip before any time passes; turning music off and then on must leave
		// MuteMusic false.
		menu.MusicOptionToggle.value = false;
		menu.MusicOptionToggle.value = true;
		Assert.False(Game.MuteMusic);
		Engine.Run(2.1f);
		var source = Sources(Game.MusicPlayer)[0];
		Assert.True(source.isPlaying && source.clip == menu.MenuTrack.Clip && source.volume == 1f);
		// These writes store 1 in each preference and silence every music source at once.
		menu.MusicOptionToggle.value = menu.SoundOptionToggle.value = false;
		menu.Use2DModeToggle.value = true;
		Assert.Equal(new[] { 1, 1, 1 }, new[] { "MuteMusic", "MuteSFX", "Use2DMode" }.Select(k => PlayerPrefs.GetInt(k, 0)));
		Assert.All(Sources(Game.MusicPlayer), s => Assert.Equal(0f, s.volume));
	}

	[Fact]
	public void Music_CrossfadesLoopsOnTwoSourcesStops()
	{
		Engine.Step();
		var player = new MusicPlayer("Test") { Volume = 1f };
		player.Play(Track("Music/Menu Theme"), 0f);
		var sources = Sources(player);
		var next = Track("X");
		// This is a 2 s crossfade. At 0.5 s source 0 sits between 0.3 and 0.7, and by 2.1 s it
		// carries the new clip at full volume.
		player.Play(next, 2f);
		Engine.Run(0.5f);
		Assert.InRange(sources[0].volume, 0.3f, 0.7f);
		Engine.Run(1.6f);
		Assert.True(sources[0].clip == next.Clip && sources[0].volume == 1f);
		// The loop hands over between the two sources: source 0 stops while source 1 plays, then
		// the reverse, each within 12 s.
		Assert.True(Engine.RunUntil(() => !sources[0].isPlaying, 12f) && sources[1].isPlaying);
		Assert.True(Engine.RunUntil(() => !sources[1].isPlaying, 12f) && sources[0].isPlaying);
		// A fading stop over 1 s is below 0.7 at 0.5 s and silent by 1.1 s.
		player.Stop(true, 1f);
		Engine.Run(0.5f);
		Assert.True(sources[0].isPlaying && sources[0].volume < 0.7f);
		Engine.Run(0.6f);
		Assert.False(sources[0].isPlaying);
		player.Play(next, 0f);
		Engine.Step();
		player.Stop();
		Assert.False(player.IsPlaying || sources[0].isPlaying);
		player.Play(next, 0f);                                     // at once again: one loop plays on
		Engine.Run(12f);
		Assert.True(sources[1].isPlaying && !sources[0].isPlaying);
		Engine.Run(7.5f);                                          // source 0 waits for its turn
		player.Stop(true, 1f);
		Engine.Run(0.3f);
		Assert.True(sources[1].isPlaying && sources[1].volume < 1f);
		Engine.Run(0.5f);
		Assert.False(sources[0].isPlaying);
	}

	[Fact]
	public void Setup_ShowsSidesPlayLoadsBattle_TwoComputers()
	{
		Engine.RegisterLevel(4, "Battle", BattleScene.Build);
		// With side 1 made a computer before the press, setup shows both sides as Computer.
		Game.IsPlayer1Human = false;
		MenuScenes.Press(Menu(), "Skirmish");
		Go("CustomGame");
		var setup = CustomGameScene.Root;
		Assert.Equal(new[] { "Computer", "Computer", "Play" }, Labels(setup));
		Assert.Same(setup.AIIndicatorSprite, setup.Player1HumanIndicator.sprite2D);
		MenuScenes.Press(setup, "PlayOrReady");
		Go("Battle");
		Assert.All(Game.Controller.Players, p => Assert.IsAssignableFrom<AIPlayer>(p));
	}

	[Fact]
	public void Setup_OnlineReadyTogglesAndBothReadyLoadBattle()
	{
		GooglePlayManager.Instance.Account = new GooglePlayerTemplate("a", "Ann");
		Menu();
		Game.Network.StartQuickGame();
		var rtm = GooglePlayRTM.Instance;
		var bob = rtm.OpponentJoins("b", "Bob");
		// These are the same bytes that NetworkTests.Version(1, 0) builds.
		rtm.Deliver(bob, new byte[] { (byte)PacketType.GameVersion, 1, 0, 0, 0, 0, 0, 0, 0 });
		Go("CustomGame");
		var setup = CustomGameScene.Root;
		Assert.Equal(new[] { "Player", "Player", "Ready" }, Labels(setup));
		// Each press flips local ready and sends PlayerReady with 1 or 0, so three presses end in
		// the ready state.
		foreach (var ready in new[] { true, false, true })
		{
			MenuScenes.Press(setup, "PlayOrReady");
			Assert.Equal(ready, setup.Player1ReadyIndicator.activeSelf);
			Assert.Equal(new[] { (byte)PacketType.PlayerReady, (byte)(ready ? 1 : 0) }, rtm.SentData.Last());
		}
		// One side being ready starts no load. After the opponent's packet and one frame, side 2
		// shows ready and the battle loads.
		Assert.False(Game.IsLoading);
		rtm.Deliver(bob, new byte[] { (byte)PacketType.PlayerReady, 1 });
		Engine.Step();
		Assert.True(setup.Player2ReadyIndicator.activeSelf);
		Go("Battle");
	}

	[Fact]
	public void Setup_SpellInfoAndReturnToMenu()
	{
		Engine.LoadLevel(2);
		var widget = CustomGameScene.Root.GetComponentsInChildren<GUISpellWidget>()[0];
		widget.GetComponent<UIButton>().OnClick();
		var window = Find<GUISpellInfoWindow>();
		Assert.True(window.gameObject.activeSelf && window.NameLabel.text == widget.Spell.Name);
		MenuScenes.Press(window, "Close");
		Assert.False(window.gameObject.activeSelf);
		MenuScenes.Press(CustomGameScene.Root, "Return");
		Go("Menu");
	}

	[Fact]
	public void CampaignSelect_ListsAndPlaysUnlockedNextNode()
	{
		MenuScenes.Press(Menu(), "Campaign");
		Go("CampaignSelect");
		var items = CampaignSelectScene.Root.GetComponentsInChildren<GUICampaingListItem>();
		Assert.Equal(new[] { "The Iron Road", "The Fog Marches" }, items.Select(i => i.NameLabel.text));
		Assert.StartsWith("Hunt", items[1].DescriptionLabel.text);
		Assert.NotNull(items[0].PreviewImage.mainTexture);
		// Each item gives a Play and lock pair: the first is playable and the second locked.
		// Pressing the locked one starts no load.
		Assert.Equal(new[] { true, false, false, true }, items.SelectMany(i => new[] { i.PlayButton.activeSelf, i.LockedIcon.activeSelf }));
		items[1].BTN_PlayCampaign();
		Assert.False(Game.IsLoading);
		MenuScenes.Press(items[0], "Play");
		Go("CustomGame");
		Assert.Same(Resources.Load("Campaigns/Iron Road 1"), Game.CampaignNode);
		Assert.NotNull(Game.CampaignNode.AIBehavior);
	}

	[Fact]
	public void CampaignNodePin_ShowsNodeOrHides()
	{
		var go = new GameObject("Pin");
		var pin = go.AddComponent<GUICampaignNodePin>();
		pin.NameLabel = go.AddComponent<UILabel>();
		pin.LockedSprite = (Sprite)Resources.Load("Locked", typeof(Sprite));
		var tap = go.AddComponent<Collider>();
		pin.Sprite = go.AddComponent<UI2DSprite>();
		var road = (Campaign)Resources.Load("Campaigns/Iron Road");
		// Node 1 gives the pin the node's name and position, the locked sprite and a disabled
		// collider. Node 0 gives a red tint and an enabled collider, and null deactivates the pin.
		pin.SetCampaignNode(road.Nodes[1]);
		Assert.Equal(new[] { "02 - Crossing", "Bridge" }, new[] { pin.name, pin.NameLabel.text });
		Assert.Equal(new Vector3(60, -20, 0), pin.transform.localPosition);
		Assert.Same(pin.LockedSprite, pin.Sprite.sprite2D);
		Assert.False(tap.enabled);
		pin.SetCampaignNode(road.Nodes[0]);
		Assert.True(pin.Sprite.color.Equals(Color.red) && tap.enabled);
		pin.SetCampaignNode(null);
		Assert.False(go.activeSelf);
	}

	static bool[] Buttons() => new[] { Dialog.OKButton, Dialog.YesButton, Dialog.NoButton }.Select(b => b.activeSelf).ToArray();

	[Fact]
	public void MessageDialog_FormsSetTextsButtonsCallBackOnce()
	{
		var calls = new List<string>();
		GUIMessageDialog.Show("Header", "Body", () => calls.Add("ok"));
		Assert.True(GUIMessageDialog.IsVisible && Dialog.HeaderLabel.text == "Header" && Dialog.BodyLabel.text == "Body" && Dialog.OKButtonLabel.text == "OK");
		Assert.Equal(new[] { true, false, false }, Buttons());
		// A second BTN_OK on the closed dialog adds no second "ok".
		Dialog.BTN_OK();
		Dialog.BTN_OK();
		Assert.False(GUIMessageDialog.IsVisible);
		GUIMessageDialog.Show("H", "B", "SURE", "NEVER", () => calls.Add("yes"));
		Assert.True(Dialog.YesButtonLabel.text == "SURE" && Dialog.NoButtonLabel.text == "NEVER");
		Assert.Equal(new[] { false, true, true }, Buttons());
		// No callback was given here, so pressing No records nothing.
		Dialog.BTN_No();
		GUIMessageDialog.Show("H", "B", GUIMessageDialog.ButtonType.YesNo, () => calls.Add("yes"), () => calls.Add("no"));
		Assert.Equal("NO", Dialog.NoButtonLabel.text);
		Dialog.BTN_No();
		Dialog.BTN_OK();
		GUIMessageDialog.Show("H", "B", () => GUIMessageDialog.Show("Next", "B", () => calls.Add("next")));
		// The dialog opened from the OK callback survives the first one closing, so this press
		// records "next".
		Dialog.BTN_OK();
		Dialog.BTN_OK();
		Assert.Equal(new[] { "ok", "no", "next" }, calls);
	}

	[Fact]
	public void MessageBox_ShowsWithOrWithoutButtonHidesOnClick()
	{
		var box = new GameObject("Box").AddComponent<GUIMessageBox>();
		box.Text = box.gameObject.AddComponent<UILabel>();
		box.Background = box.gameObject.AddComponent<UISprite>();
		box.Button = new GameObject("Button").AddComponent<UIButton>();
		box.Button.transform.parent = box.transform;
		Engine.Step();
		int hidden = 0;
		box.OnHide += () => hidden++;
		box.Show("Hello", false);
		Assert.True(box.IsVisible && box.Text.text == "Hello" && !box.Button.gameObject.activeSelf);
		box.Show("Again");
		// The click hides the box, and OnHide fires once across both shows.
		box.Button.OnClick();
		Assert.True(!box.IsVisible && hidden == 1);
	}

	[Theory]
	[InlineData(R.YES, "yes")]
	[InlineData(R.USER_TOUCHED_OUTSIDE_DIALOG_WINDOW, "no")]
	[InlineData(R.NO, "no")]
	[InlineData(R.CLOSED, "no")]
	public void NativeDialog_MapsAnswersToYesOrNo(R answer, string call)
	{
		var calls = new List<string>();
		GUINativeDialog.Show("T", "M", "Y", "N", () => calls.Add("yes"), () => calls.Add("no"));
		AndroidDialog.Current.Answer(answer);
		// Each answer runs exactly one callback, and only YES reaches the yes callback.
		Assert.Equal(new[] { call }, calls);
	}

	[Fact]
	public void Loading_OverlayStaysThenRemovesItself()
	{
		Menu();
		Game.PlaySkirmish();
		var loader = Find<GUIRootLoader>();
		Assert.True(Engine.RunUntil(() => !Game.IsLoading, 1f));
		Assert.Equal("CustomGame", Engine.LoadedLevelName);
		// Loading has ended on setup, yet the overlay stays with music stopped for under 0.1 s
		// more.
		Assert.True(loader != null && !Game.MusicPlayer.IsPlaying);
		Engine.Run(0.1f);
		Assert.True(loader == null);
	}

	static Video Film(params float[] times)
	{
		// Times pair up as start and end. Film(0, 0.2, 0.5, 5) gives S0 over 0 to 0.2 s and S1
		// over 0.5 to 5 s, and an odd last value is dropped.
		return new Video { Subtitles = Enumerable.Range(0, times.Length / 2).Select(i => new Video.Subtitle { Text = "S" + i, StartTime = times[2 * i], EndTime = times[2 * i + 1] }).ToArray() };
	}

	[Fact]
	public void VideoLoader_SubtitlesSkipAfterLoadingOrEnd()
	{
		GUIRootLoaderVideo.Video = Film(0f, 0.2f, 0.5f, 5f);
		Menu();
		Game.PlaySkirmish();
		Engine.SetKey(KeyCode.Escape, true);
		Engine.Step();
		var loader = Find<GUIRootLoaderVideo>();
		var texts = new List<string>();
		// Run sits in the loop increment, so the label is read at 0, 0.3 and 0.6 s. The readings
		// are S0, empty between the subtitles, then S1.
		for (int i = 0; i < 3; i++, Engine.Run(0.3f)) texts.Add(loader.VideoPlayer.SubtitleLabel.text);
		Assert.Equal(new[] { "S0", "", "S1" }, texts);
		Assert.True(Engine.LoadedLevelName == "CustomGame" && loader != null && GUIRootLoaderVideo.IsRunning);
		// With Escape held, the loader is gone by 1.3 s, well before S1's 5 s end, and Video is
		// cleared.
		Engine.Run(0.4f);
		Assert.True(loader == null && GUIRootLoaderVideo.Video == null);
		Engine.SetKey(KeyCode.Escape, false);
		GUIRootLoaderVideo.Video = Film(0f, 1.5f);
		Game.LoadMenu();
		Engine.Step();
		loader = Find<GUIRootLoaderVideo>();
		// Without Escape, the single 1.5 s subtitle keeps the loader alive past 1.4 s, and it is
		// gone by 1.6 s.
		Engine.Run(1.4f);
		Assert.True(loader != null);
		Engine.Run(0.2f);
		Assert.True(loader == null && !GUIRootLoaderVideo.IsRunning);
	}
}
