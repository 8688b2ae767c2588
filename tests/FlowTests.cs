using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The flow's scenes come from the example's builders (MenuScenes); the battle level is an empty
// scene except where a test plays one.
public class FlowTests
{
	public FlowTests()
	{
		Engine.Reset();
		MenuScenes.Register();
		Engine.RegisterLevel(4, "Battle", () => new GameObject("Battle"));
		GooglePlayDownloader.ExternalStoragePath = "/sdcard/obb";
		GooglePlayDownloader.MainOBBFile = "main.obb";
		GooglePlayDownloader.FetchCount = 0;
		GUIRootLoaderVideo.Video = null;
		PlayerPrefs.SetInt("HasPlayedTutorial", 1);
		FirstRun(false);
	}

	const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

	static void FirstRun(bool first) { typeof(GUIRootMenu).GetField("_isFirstTimeRun", Hidden).SetValue(null, first); }

	static T Find<T>() where T : Component
	{
		var all = (List<GameObject>)typeof(Engine).GetField("objects", Hidden).GetValue(null);
		return all.Where(go => go != null).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
	}

	static GUIMessageDialog Dialog { get { return (GUIMessageDialog)typeof(GUIMessageDialog).GetField("_instance", Hidden).GetValue(null); } }

	static AudioSource[] Sources(MusicPlayer player) { return (AudioSource[])typeof(MusicPlayer).GetField("_sources", Hidden).GetValue(player); }

	static MusicTrack Track(string clip)
	{
		var track = new MusicTrack();
		track.Track.AudioClip = (AudioClip)Resources.Load(clip, typeof(AudioClip));
		return track;
	}

	static GUIRootMenu Menu()
	{
		Engine.LoadLevel(1);
		Engine.Run(2.1f);
		return MenuScene.Root;
	}

	static void Go(string level) { Assert.True(Engine.RunUntil(() => Engine.LoadedLevelName == level && !Game.IsLoading, 3f)); Engine.Step(); }

	static void Tap(KeyCode key) { Engine.SetKey(key, true); Engine.Step(); Engine.SetKey(key, false); Engine.Step(); }

	[Fact]
	public void Boot_SplashHidesTheBarsFetchesTheExpansionFileAndOpensTheMenu()
	{
		GooglePlayDownloader.MainOBBFile = null;
		Engine.LoadLevel(0);
		Assert.True(ImmersiveMode.Instance.IsEnabled);
		Engine.Run(0.6f);
		Assert.Equal("SplashAndroid", Engine.LoadedLevelName);
		Assert.True(Engine.RunUntil(() => Engine.LoadedLevelName == "Menu", 1f));
		Assert.Equal(1, GooglePlayDownloader.FetchCount);
		Assert.False(Engine.ActivityIndicator);
	}

	[Fact]
	public void Boot_WithTheFileThereOpensTheMenuAtOnceAndWithoutStorageQuits()
	{
		Engine.LoadLevel(0);
		Engine.Step();
		Assert.Equal("Menu", Engine.LoadedLevelName);
		Assert.Equal(0, GooglePlayDownloader.FetchCount);
		Assert.False(Engine.QuitCalled);

		GooglePlayDownloader.ExternalStoragePath = null;
		Engine.LoadLevel(0);
		Engine.Step();
		Assert.True(Engine.QuitCalled);
	}

	[Fact]
	public void Menu_SkirmishFadesOutAndOpensSetupWithAHumanAgainstTheComputer()
	{
		var menu = Menu();
		MenuScenes.Press(menu, "Skirmish");
		Engine.Run(0.2f);
		Assert.Equal("Menu", Engine.LoadedLevelName);
		Assert.InRange(menu.Content.GetComponent<UIWidget>().alpha, 0.3f, 0.7f);
		Go("CustomGame");
		Assert.Equal(GameMode.Skirmish, Game.GameMode);
		Assert.True(Game.IsPlayer1Human);
		Assert.False(Game.IsPlayer2Human);
	}

	[Theory]
	[InlineData("Campaign", "CampaignSelect", GameMode.Campaign, false)]
	[InlineData("Tutorial", "Battle", GameMode.Tutorial, false)]
	[InlineData("MultiplayerLocal", "CustomGame", GameMode.MultiplayerLocal, true)]
	public void Menu_ButtonsOpenTheirSceneWithModeAndSides(string button, string level, GameMode mode, bool secondHuman)
	{
		MenuScenes.Press(Menu(), button);
		Go(level);
		Assert.Equal(mode, Game.GameMode);
		Assert.True(Game.IsPlayer1Human);
		Assert.Equal(secondHuman, Game.IsPlayer2Human);
	}

	[Fact]
	public void Menu_QuitButtonQuitsAndCreditsOpensTheCredits()
	{
		var menu = Menu();
		MenuScenes.Press(menu, "Quit");
		Assert.True(Engine.QuitCalled);
		MenuScenes.Press(menu, "Credits");
		Assert.True(Engine.RunUntil(() => Engine.LoadedLevelName == "Credits", 1f));
	}

	[Fact]
	public void Menu_EscapeQuitsButNotWhileAMessageDialogShows()
	{
		Menu();
		GUIMessageDialog.Show("Header", "Body");
		Tap(KeyCode.Escape);
		Assert.False(Engine.QuitCalled);
		Dialog.BTN_OK();
		Tap(KeyCode.Escape);
		Assert.True(Engine.QuitCalled);
	}

	[Fact]
	public void Menu_ContentStaysHiddenUntilTheTutorialHasBeenPlayed()
	{
		PlayerPrefs.SetInt("HasPlayedTutorial", 0);
		Assert.False(Menu().Content.activeSelf);
		Game.PlayTutorial();
		Go("Battle");
		Assert.True(Menu().Content.activeSelf);
	}

	[Theory]
	[InlineData(AndroidDialogResult.YES, 1)]
	[InlineData(AndroidDialogResult.NO, 1)]
	[InlineData(AndroidDialogResult.CANCEL, 0)]
	public void Menu_RatePromptShowsOncePerRunAndKeepsTheAnswer(AndroidDialogResult answer, int dontShowAgain)
	{
		FirstRun(true);
		Menu();
		Assert.Equal("Enjoying the game?", AndroidDialog.Current.Title);
		Assert.Equal(new[] { "RATE IT NOW", "NO THANKS", "MAYBE LATER" }, new[] { AndroidDialog.Current.Yes, AndroidDialog.Current.No, AndroidDialog.Current.Neutral });
		AndroidDialog.Current.Answer(answer);
		Assert.Equal(dontShowAgain, PlayerPrefs.GetInt("dontshowrateagain", -1));
		Assert.Equal(answer == AndroidDialogResult.CANCEL, PlayerPrefs.GetString("date_firstlaunch", "") != "");

		Menu();
		Assert.True(AndroidDialog.Current == null);
	}

	[Fact]
	public void Game_RatePromptNeedsThePlayedTutorialAndNoRatingOrRefusal()
	{
		PlayerPrefs.SetInt("HasPlayedTutorial", 0);
		Assert.False(Game.CanShowRateAppPopUp);
		PlayerPrefs.SetInt("HasPlayedTutorial", 1);
		Assert.True(Game.CanShowRateAppPopUp);
		PlayerPrefs.SetInt("dontshowrateagain", 1);
		Assert.False(Game.CanShowRateAppPopUp);
	}

	[Fact]
	public void Menu_TogglesChangeAndKeepTheSettingsAndMutingSilencesTheTrack()
	{
		Engine.LoadLevel(1);
		var menu = MenuScene.Root;
		menu.MusicOptionToggle.value = false;
		menu.MusicOptionToggle.value = true;
		Assert.False(Game.MuteMusic);

		Engine.Run(2.1f);
		menu.MusicOptionToggle.value = false;
		menu.SoundOptionToggle.value = false;
		menu.Use2DModeToggle.value = true;
		Assert.Equal(new[] { 1, 1, 1 }, new[] { "MuteMusic", "MuteSFX", "Use2DMode" }.Select(k => PlayerPrefs.GetInt(k, 0)));
		Assert.All(Sources(Game.MusicPlayer), s => Assert.Equal(0f, s.volume));
		Assert.True(Game.MuteMusic && Game.MuteSFX && Game.Use2DMode);
	}

	[Fact]
	public void Menu_RegainingFocusStopsTheSpinnerAndEnablesInput()
	{
		Menu();
		Handheld.StartActivityIndicator();
		Game.EnableInput(false);
		Engine.SetFocus(true);
		Assert.False(Engine.ActivityIndicator);
		Assert.True(Game.IsInputEnabled);
	}

	[Fact]
	public void Music_MenuPlaysItsTrackFadingIn()
	{
		var menu = Menu();
		var sources = Sources(Game.MusicPlayer);
		Assert.True(sources[0].isPlaying);
		Assert.Same(menu.MenuTrack.Clip, sources[0].clip);
		Assert.Equal(1f, sources[0].volume);
	}

	[Fact]
	public void Music_CrossfadesToANewTrackAndLoopsThroughBothSourcesWithoutAGap()
	{
		Engine.Step();
		var player = new MusicPlayer("Test") { Volume = 1f };
		player.Play(Track("Music/Menu Theme"), 0f);
		var sources = Sources(player);
		var next = Track("Music/Other");
		player.Play(next, 2f);
		Engine.Run(0.5f);
		Assert.InRange(sources[0].volume, 0.3f, 0.7f);
		Engine.Run(1.6f);
		Assert.Same(next.Clip, sources[0].clip);
		Assert.Equal(1f, sources[0].volume);

		Assert.True(Engine.RunUntil(() => !sources[0].isPlaying, 12f));
		Assert.True(sources[1].isPlaying);
		Assert.True(Engine.RunUntil(() => !sources[1].isPlaying, 12f));
		Assert.True(sources[0].isPlaying);
	}

	[Fact]
	public void Music_StopsAtOnceOrAfterFadingOut()
	{
		Engine.Step();
		var player = new MusicPlayer("Test") { Volume = 1f };
		player.Play(Track("Music/Menu Theme"), 0f);
		var sources = Sources(player);
		player.Stop();
		Assert.False(player.IsPlaying || sources[0].isPlaying);

		player.Play(Track("Music/Other"), 0f);
		Engine.Step();
		player.Stop(true, 1f);
		Engine.Run(0.5f);
		Assert.True(sources[0].isPlaying);
		Assert.InRange(sources[0].volume, 0.3f, 0.7f);
		Engine.Run(0.6f);
		Assert.False(sources[0].isPlaying);
	}

	[Fact]
	public void Setup_ShowsEachSideAndPlayThenPlayLoadsTheBattle()
	{
		MenuScenes.Press(Menu(), "Skirmish");
		Go("CustomGame");
		var setup = CustomGameScene.Root;
		Assert.Equal(new[] { "Player", "Computer", "Play" }, new[] { setup.Player1OptionsLabel.text, setup.Player2OptionsLabel.text, setup.PlayOrReadyLabel.text });
		Assert.Same(setup.AIIndicatorSprite, setup.Player2HumanIndicator.sprite2D);
		MenuScenes.Press(setup, "PlayOrReady");
		Go("Battle");
	}

	[Fact]
	public void Setup_KeptSkirmishSidesLetTwoComputersFight()
	{
		Engine.RegisterLevel(4, "Battle", BattleScene.Build);
		Game.IsPlayer1Human = false;
		MenuScenes.Press(Menu(), "Skirmish");
		Go("CustomGame");
		Assert.Equal("Computer", CustomGameScene.Root.Player1OptionsLabel.text);
		MenuScenes.Press(CustomGameScene.Root, "PlayOrReady");
		Go("Battle");
		Assert.All(Game.Controller.Players, p => Assert.IsAssignableFrom<AIPlayer>(p));
	}

	[Fact]
	public void Setup_OnlineReadyTogglesIsSentAndTheBattleLoadsOnceBothAreReady()
	{
		GooglePlayManager.Instance.Account = new GooglePlayerTemplate("g-ann", "Ann Lee");
		Menu();
		Game.Network.StartQuickGame();
		var bob = GooglePlayRTM.Instance.OpponentJoins("g-bob", "Bob Stone");
		GooglePlayRTM.Instance.Deliver(bob, new byte[] { (byte)PacketType.GameVersion, 1, 0, 0, 0, 0, 0, 0, 0 });
		Go("CustomGame");
		var setup = CustomGameScene.Root;
		Assert.Equal("Ready", setup.PlayOrReadyLabel.text);
		var sent = GooglePlayRTM.Instance.SentData;
		foreach (var ready in new[] { true, false, true })
		{
			MenuScenes.Press(setup, "PlayOrReady");
			Assert.Equal(ready, setup.Player1ReadyIndicator.activeSelf);
			Assert.Equal(new[] { (byte)PacketType.PlayerReady, (byte)(ready ? 1 : 0) }, sent[sent.Count - 1]);
		}
		Engine.Step();
		Assert.Equal("CustomGame", Engine.LoadedLevelName);
		GooglePlayRTM.Instance.Deliver(bob, new byte[] { (byte)PacketType.PlayerReady, 1 });
		Engine.Step();
		Assert.True(setup.Player2ReadyIndicator.activeSelf);
		Go("Battle");
	}

	[Fact]
	public void Setup_SpellWidgetOpensItsSpellsInfoAndReturnGoesToTheMenu()
	{
		Engine.LoadLevel(2);
		var widget = CustomGameScene.Root.GetComponentsInChildren<GUISpellWidget>()[0];
		widget.GetComponent<UIButton>().OnClick();
		var window = Find<GUISpellInfoWindow>();
		Assert.True(GUISpellInfoWindow.IsVisible);
		Assert.Same(widget.Spell, window.Spell);
		Assert.Equal(widget.Spell.Name, window.NameLabel.text);
		window.BTN_Close();
		Assert.False(GUISpellInfoWindow.IsVisible);

		MenuScenes.Press(CustomGameScene.Root, "Return");
		Go("Menu");
	}

	[Fact]
	public void CampaignSelect_ListsTheCampaignsAndPlaysOnlyAnUnlockedOnesNextNode()
	{
		MenuScenes.Press(Menu(), "Campaign");
		Go("CampaignSelect");
		var items = CampaignSelectScene.Root.CampaignList.Items.Cast<GUICampaingListItem>().ToList();
		Assert.Equal(new[] { "The Iron Road", "The Fog Marches" }, items.Select(i => i.NameLabel.text));
		Assert.Equal("Hunt Mistveil through the marsh.", items[1].DescriptionLabel.text);
		Assert.NotNull(items[0].PreviewImage.mainTexture);
		Assert.Equal(new[] { true, false }, items.Select(i => i.PlayButton.activeSelf));
		Assert.Equal(new[] { false, true }, items.Select(i => i.LockedIcon.activeSelf));

		items[1].BTN_PlayCampaign();
		Engine.Run(0.1f);
		Assert.Equal("CampaignSelect", Engine.LoadedLevelName);
		items[0].BTN_PlayCampaign();
		Go("CustomGame");
		Assert.Same(Resources.Load("Campaigns/Iron Road 1"), Game.CampaignNode);
		Assert.NotNull(Game.CampaignNode.AIBehavior);
	}

	[Fact]
	public void Campaign_CompletedNodesUnlockTheNextNodeAndTheNextCampaign()
	{
		var road = (Campaign)Resources.Load("Campaigns/Iron Road");
		var marches = (Campaign)Resources.Load("Campaigns/Fog Marches");
		Assert.False(road.Nodes[1].IsUnlocked);
		road.Nodes[0].IsCompleted = true;
		Assert.Same(road.Nodes[1], road.NextNode);
		Assert.True(road.Nodes[1].IsUnlocked);
		Assert.False(marches.IsUnlocked);
		road.Nodes[1].IsCompleted = true;
		Assert.Same(road.Nodes[1], road.NextNode);
		Assert.True(marches.IsUnlocked);
	}

	[Fact]
	public void CampaignNodePin_ShowsItsNodeIsTappableOnlyWhenUnlockedAndHidesForNone()
	{
		var go = new GameObject("Pin");
		var pin = go.AddComponent<GUICampaignNodePin>();
		pin.Sprite = new GameObject("Sprite").AddComponent<UI2DSprite>();
		pin.NameLabel = go.AddComponent<UILabel>();
		pin.LockedSprite = (Sprite)Resources.Load("Locked", typeof(Sprite));
		var tap = go.AddComponent<Collider>();
		var road = (Campaign)Resources.Load("Campaigns/Iron Road");

		pin.SetCampaignNode(road.Nodes[1]);
		Assert.Equal("02 - Crossing", pin.name);
		Assert.Equal("Bridge", pin.NameLabel.text);
		Assert.Equal(new Vector3(60f, -20f, 0f), pin.transform.localPosition);
		Assert.Same(pin.LockedSprite, pin.Sprite.sprite2D);
		Assert.False(tap.enabled);
		pin.SetCampaignNode(road.Nodes[0]);
		Assert.Equal(Color.red, pin.Sprite.color);
		Assert.True(tap.enabled);
		pin.SetCampaignNode(null);
		Assert.False(go.activeSelf);
	}

	[Fact]
	public void MessageDialog_OKFormShowsItsTextsAndOKHidesItAndCallsBackOnce()
	{
		int accepted = 0;
		GUIMessageDialog.Show("Header", "Body", () => accepted++);
		Assert.True(GUIMessageDialog.IsVisible);
		Assert.Equal(new[] { "Header", "Body", "OK" }, new[] { Dialog.HeaderLabel.text, Dialog.BodyLabel.text, Dialog.OKButtonLabel.text });
		Assert.Equal(new[] { true, false, false }, new[] { Dialog.OKButton, Dialog.YesButton, Dialog.NoButton }.Select(b => b.activeSelf));
		Dialog.BTN_OK();
		Dialog.BTN_OK();
		Assert.False(GUIMessageDialog.IsVisible);
		Assert.Equal(1, accepted);
	}

	[Fact]
	public void MessageDialog_YesNoFormsLabelTheirButtonsAndNoCallsOnlyTheRejectedCallback()
	{
		var calls = new List<string>();
		GUIMessageDialog.Show("H", "B", "SURE", "NEVER", () => calls.Add("yes"));
		Assert.Equal(new[] { "SURE", "NEVER" }, new[] { Dialog.YesButtonLabel.text, Dialog.NoButtonLabel.text });
		Assert.Equal(new[] { false, true, true }, new[] { Dialog.OKButton, Dialog.YesButton, Dialog.NoButton }.Select(b => b.activeSelf));
		Dialog.BTN_No();
		GUIMessageDialog.Show("H", "B", GUIMessageDialog.ButtonType.YesNo, () => calls.Add("yes"), () => calls.Add("no"));
		Assert.Equal(new[] { "YES", "NO" }, new[] { Dialog.YesButtonLabel.text, Dialog.NoButtonLabel.text });
		Dialog.BTN_No();
		Dialog.BTN_OK();
		Assert.Equal(new[] { "no" }, calls);
	}

	[Fact]
	public void MessageBox_ShowsTextWithOrWithoutItsButtonAndHidesOnClick()
	{
		var go = new GameObject("Box");
		go.SetActive(false);
		var box = go.AddComponent<GUIMessageBox>();
		box.Text = go.AddComponent<UILabel>();
		box.Background = go.AddComponent<UISprite>();
		box.Button = new GameObject("Button").AddComponent<UIButton>();
		box.Button.transform.parent = go.transform;
		go.SetActive(true);
		Engine.Step();
		int hidden = 0;
		box.OnHide += () => hidden++;

		box.Show("Hello", false);
		Assert.True(box.IsVisible);
		Assert.Equal("Hello", box.Text.text);
		Assert.False(box.Button.gameObject.activeSelf);
		box.Show("Again");
		box.Button.OnClick();
		Assert.False(box.IsVisible);
		Assert.Equal(1, hidden);
	}

	[Theory]
	[InlineData(AndroidDialogResult.YES, "yes")]
	[InlineData(AndroidDialogResult.USER_TOUCHED_OUTSIDE_DIALOG_WINDOW, "yes")]
	[InlineData(AndroidDialogResult.NO, "no")]
	[InlineData(AndroidDialogResult.CANCEL, "no")]
	[InlineData(AndroidDialogResult.CLICKED, "no")]
	[InlineData(AndroidDialogResult.CLOSED, "no")]
	public void NativeDialog_PassesEachAnswerToTheYesOrNoCallback(AndroidDialogResult answer, string call)
	{
		var calls = new List<string>();
		GUINativeDialog.Show("T", "M", "Y", "N", () => calls.Add("yes"), () => calls.Add("no"));
		var dialog = AndroidDialog.Current;
		GUINativeDialog.Show("Other", "M", "Y", "N", null);
		Assert.Same(dialog, AndroidDialog.Current);
		dialog.Answer(answer);
		Assert.Equal(new[] { call }, calls);
	}

	[Theory]
	[InlineData(AndroidDialogResult.YES, AndroidDialogResult.RATED)]
	[InlineData(AndroidDialogResult.NO, AndroidDialogResult.DECLINED)]
	[InlineData(AndroidDialogResult.CANCEL, AndroidDialogResult.REMIND)]
	[InlineData(AndroidDialogResult.CLOSED, AndroidDialogResult.REMIND)]
	public void RateDialog_PassesRatedDeclinedOrRemind(AndroidDialogResult answer, AndroidDialogResult result)
	{
		var results = new List<AndroidDialogResult>();
		GUIDialog.Show("T", "M", results.Add, "NO", "LATER", "RATE");
		AndroidDialog.Current.Answer(answer);
		Assert.Equal(new[] { result }, results);
	}

	[Fact]
	public void Loading_OverlayStaysWhileGameLoadsThenRemovesItself()
	{
		Menu();
		Game.PlaySkirmish();
		var loader = Find<GUIRootLoader>();
		Assert.True(Game.IsLoading);
		Assert.True(Engine.RunUntil(() => !Game.IsLoading, 1f));
		Assert.Equal("CustomGame", Engine.LoadedLevelName);
		Assert.True(loader != null);
		Assert.False(Game.MusicPlayer.IsPlaying);
		Engine.Run(0.1f);
		Assert.True(loader == null);
	}

	static Video.Subtitle Line(string text, float start, float end) { return new Video.Subtitle { Text = text, StartTime = start, EndTime = end }; }

	[Fact]
	public void VideoLoader_ShowsSubtitlesKeepsTheIndicatorASecondAndSkipsOnAKeyOnlyAfterLoading()
	{
		GUIRootLoaderVideo.Video = new Video { Subtitles = new[] { Line("One", 0f, 0.5f), Line("Two", 0.6f, 5f) } };
		Menu();
		Game.PlaySkirmish();
		Engine.SetKey(KeyCode.Escape, true);
		Engine.Step();
		var loader = Find<GUIRootLoaderVideo>();
		var subtitle = loader.VideoPlayer.SubtitleLabel;
		Assert.True(GUIRootLoaderVideo.IsRunning);
		Assert.Equal("One", subtitle.text);
		Engine.Run(0.52f);
		Assert.Equal("", subtitle.text);
		Engine.Run(0.2f);
		Assert.Equal("Two", subtitle.text);
		Assert.Equal("CustomGame", Engine.LoadedLevelName);
		Assert.True(loader != null);
		Engine.Run(0.4f);
		Assert.True(loader == null);
		Assert.Null(GUIRootLoaderVideo.Video);
	}

	[Fact]
	public void VideoLoader_EndsWithTheVideo()
	{
		GUIRootLoaderVideo.Video = new Video { Subtitles = new[] { Line("Only", 0f, 1.5f) } };
		Menu();
		Game.PlaySkirmish();
		Engine.Step();
		var loader = Find<GUIRootLoaderVideo>();
		Engine.Run(1.4f);
		Assert.True(loader != null);
		Engine.Run(0.2f);
		Assert.True(loader == null);
		Assert.False(GUIRootLoaderVideo.IsRunning);
	}
}
