/*
 * Exercises competition sign-up through CompetitionManager and the PlayFab client. The tests drive
 * the menu's competition dialog and the standalone panel by their buttons and private fields. They
 * step the engine so the asynchronous calls complete, then read back what the message dialog
 * shows. The helpers reach private instance fields and each dialog's static _instance by
 * reflection.
 */
using System;
using System.Reflection;
using PlayFab;
using UnityEngine;
using Xunit;

// PlayFab's accounts outlive Engine.Reset, so each test uses its own addresses.
public class CompetitionTests
{
	public CompetitionTests() { Engine.Reset(); }

	static T Get<T>(object o, string field) => (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	static void Set(object o, string field, object value) => o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
	static T Instance<T>() => (T)typeof(T).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
	/// <summary>
	/// The header and body are joined with '|' so one string can be matched against both.
	/// </summary>
	static string Message() => Instance<GUIMessageDialog>().HeaderLabel.text + "|" + Instance<GUIMessageDialog>().BodyLabel.text;

	static GUICompetitionDialog OpenFromMenu()
	{
		// The menu is registered and loaded only on the first call in a test. Later calls just
		// press the Competitions button again.
		if (MenuScene.Root == null)
		{
			PlayerPrefs.SetInt("HasPlayedTutorial", 1);
			MenuScenes.Register();
			Engine.LoadLevel(1);
		}
		MenuScenes.Press(MenuScene.Root, "Competitions");
		return Instance<GUICompetitionDialog>();
	}

	static UILabel Label(GameObject parent, string name)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent<UILabel>();
	}

	static GUICompetition Panel()
	{
		var go = new GameObject("Competition");
		var panel = go.AddComponent<GUICompetition>();
		// The panel's private input and button label are wired to freshly made objects.
		Set(panel, "_textField", Label(go, "Email").gameObject.AddComponent<UIInput>());
		Set(panel, "_acceptButtonLabel", Label(go, "Accept"));
		return panel;
	}

	[Fact]
	public void SignUpFromTheMenusCompetitionsButton()
	{
		var dialog = OpenFromMenu();
		var field = Get<UIInput>(dialog, "_textField");
		Assert.StartsWith("Sign up for", Get<UILabel>(dialog, "_headerLabel").text);
		Assert.Equal("Click here to read the competition rules", Get<UILabel>(dialog, "_competitionRulesLabel").text);

		field.value = "signup@";
		MenuScenes.Press(dialog, "Confirm");
		// An address with nothing after the @ is rejected with a message, and the field turns red.
		Assert.StartsWith("Invalid email address|", Message());
		Assert.Equal(Color.red, field.defaultColor);

		field.value = "signup@example.com";
		MenuScenes.Press(dialog, "Confirm");
		// One step lets the registration complete. The success message shows the address in bold
		// markup, and the dialog closes.
		Engine.Step();
		Assert.Matches(@"^Success!\|[^|]*\[b\]signup@example\.com\[/b\]$", Message());
		Assert.False(dialog.gameObject.activeSelf);

		OpenFromMenu();
		// On reopening, the sign-up is kept: the header says so and the field is already filled.
		Assert.StartsWith("You are signed up", Get<UILabel>(dialog, "_headerLabel").text);
		Assert.Equal("signup@example.com", field.value);
	}

	[Fact]
	public void ChangeTheAddressWhenSignedUp()
	{
		// Registering before the dialog opens makes it open in change mode.
		CompetitionManager.Register("before@example.com", null, null);
		Engine.Step();
		string updated = null;
		Action<string> onUpdated = e => updated = e;
		CompetitionManager.EmailUpdated += onUpdated;

		var dialog = OpenFromMenu();
		var field = Get<UIInput>(dialog, "_textField");
		field.value = "after@example.com";
		// While the field differs from the current address, close is hidden and confirm reads
		// update. Typing the current address back shows close again and hides cancel.
		Assert.False(Get<UIButton>(dialog, "_closeButton").gameObject.activeSelf);
		Assert.True(Get<UIButton>(dialog, "_confirmButton").gameObject.activeSelf);
		Assert.Equal("update", Get<UILabel>(dialog, "_confirmButtonLabel").text);
		field.value = "before@example.com";
		Assert.True(Get<UIButton>(dialog, "_closeButton").gameObject.activeSelf);
		Assert.False(Get<UIButton>(dialog, "_cancelButton").gameObject.activeSelf);

		field.value = "after@example.com";
		MenuScenes.Press(dialog, "Confirm");
		Engine.Run(0.1f);
		CompetitionManager.EmailUpdated -= onUpdated;
		// EmailUpdated reports the new address, which has also become the manager's.
		Assert.Equal("after@example.com", updated);
		Assert.Equal("after@example.com", CompetitionManager.Email);
		Assert.EndsWith("[b]after@example.com[/b]", Message());
	}

	[Fact]
	public void CompetitionPanelRegistersThenLogsInOnStart()
	{
		var panel = Panel();
		var field = Get<UIInput>(panel, "_textField");
		field.value = "panel@";
		panel.BTN_Register();
		Assert.Equal(Color.red, field.defaultColor);

		field.value = "panel@example.com";
		panel.BTN_Register();
		Engine.Step();
		Assert.Equal("Change", Get<UILabel>(panel, "_acceptButtonLabel").text);
		// The panel is destroyed and a new one is made. Within 0.1 seconds the new panel logs in
		// with the saved sign-up, fills the field and shows Change.
		UnityEngine.Object.Destroy(panel.gameObject);

		bool? loggedIn = null;
		Action<bool> onLogin = ok => loggedIn = ok;
		CompetitionManager.LoginEvent += onLogin;
		panel = Panel();
		Engine.Run(0.1f);
		CompetitionManager.LoginEvent -= onLogin;
		Assert.True(loggedIn);
		Assert.Equal("panel@example.com", Get<UIInput>(panel, "_textField").value);
		Assert.Equal("Change", Get<UILabel>(panel, "_acceptButtonLabel").text);
	}

	[Fact]
	public void InfoListItemShowsDrawDateAndPrizes()
	{
		var item = new GameObject("Item").AddComponent<GUICompetitionInfoListItem>();
		Set(item, "_drawDateLabel", Label(item.gameObject, "Draw"));
		Set(item, "_prizeInfoLabel", Label(item.gameObject, "Prize"));
		item.Data = new CampaignNode.CompetitionInfo { DrawDate = "1 May", ShowVenue = "Oslo", ShowDate = "2 June" };
		Assert.Equal("1 May", Get<UILabel>(item, "_drawDateLabel").text);
		Assert.StartsWith("Concert ticket and after party pass Oslo 2 June\n", Get<UILabel>(item, "_prizeInfoLabel").text);
	}

	[Theory]
	[InlineData("a@b.co", true)]
	[InlineData("a.b+c@d.example.org", true)]
	[InlineData("<insert email>", false)]
	[InlineData("a@b", false)]
	[InlineData("a@@b.co", false)]
	[InlineData("a b@c.de", false)]
	[InlineData("@b.co", false)]
	[InlineData("a@b.", false)]
	public void EmailValidation(string email, bool valid)
	{
		// A valid address has one @ with text before it and no spaces. Its domain needs a dot with
		// text after it, while dots and plus signs in the local part pass.
		Assert.Equal(valid, CompetitionManager.IsValidEmail(email));
	}

	[Fact]
	public void RegisteringATakenAddressShowsTheReportAndOkReopens()
	{
		PlayFabClientAPI.RegisterPlayFabUser("taken@example.com", null, null);
		var dialog = OpenFromMenu();
		Get<UIInput>(dialog, "_textField").value = "TAKEN@example.com";
		MenuScenes.Press(dialog, "Confirm");
		Engine.Step();
		// The same address in different letter case still counts as taken. The error report is
		// shown, and the manager stays disabled.
		Assert.Equal("Error|EmailAddressNotAvailable: The email address TAKEN@example.com is already registered.", Message());
		Assert.False(CompetitionManager.IsEnabled);

		MenuScenes.Press(Instance<GUIMessageDialog>(), "OK");
		// Pressing OK on the error reopens the dialog in its sign-up state.
		Assert.True(dialog.gameObject.activeSelf);
		Assert.StartsWith("Sign up for", Get<UILabel>(dialog, "_headerLabel").text);
	}

	[Fact]
	public void LoginOfAnUnknownAddressFails()
	{
		PlayerPrefs.SetString("CompetitionEmail", "ghost@example.com");
		string report = null;
		bool? loggedIn = null;
		Action<bool> onLogin = ok => loggedIn = ok;
		CompetitionManager.LoginEvent += onLogin;
		CompetitionManager.Login(null, error => report = error.GenerateErrorReport());
		Engine.Step();
		CompetitionManager.LoginEvent -= onLogin;
		// A saved address with no account makes LoginEvent report false, and the error report
		// names AccountNotFound.
		Assert.False(loggedIn);
		Assert.StartsWith("AccountNotFound:", report);
	}

	[Fact]
	public void ChangingToAnotherAccountsAddressIsUndone()
	{
		PlayFabClientAPI.RegisterPlayFabUser("other@example.com", null, null);
		CompetitionManager.Register("mine@example.com", null, null);
		Engine.Step();
		var panel = Panel();
		Engine.Step();
		Get<UIInput>(panel, "_textField").value = "other@example.com";
		panel.BTN_Register();
		// The manager takes the new address at once, then puts back the old one in both itself and
		// the field once the change is refused.
		Assert.Equal("other@example.com", CompetitionManager.Email);
		Engine.Run(0.1f);
		Assert.Equal("mine@example.com", CompetitionManager.Email);
		Assert.Equal("mine@example.com", Get<UIInput>(panel, "_textField").value);
	}
}
