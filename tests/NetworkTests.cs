/*
 * Drives online play through Game.Network against Google Play classes the tests control. It covers
 * the sign-in panel, quick matches and invitations, the version handshake, the ready exchange,
 * leaving and disconnection, achievements, and the packet format. Start registers the scenes,
 * optionally signs in and loads the menu; Lobby adds a quick match in which Bob sends his name and
 * version 1.0, ending on setup. Assertions read what the local side sent (SentData), the screens
 * it opened, and the current AndroidDialog or AndroidMessage.
 */
using System.IO;
using System.Linq;
using System.Text;
using Steamworks;
using UnityEngine;
using Xunit;

// The Google Play stand-in is the other side: GooglePlayManager.Account is the device's account,
// GooglePlayRTM's host members play the opponent, GooglePlayInvitationManager.Invite the inviter.
public class NetworkTests
{
    public NetworkTests() { Engine.Reset(); }

    static GooglePlayRTM Rtm { get { return GooglePlayRTM.Instance; } }

    /// <summary>
    /// The account is set before the menu loads, so the menu starts signed in.
    /// </summary>
    static void Start(bool signedIn = true)
    {
        MenuScenes.Register();
        Engine.RegisterLevel(4, "Battle", BattleScene.Build);
        if (signedIn) GooglePlayManager.Instance.Account = new GooglePlayerTemplate("g-ann", "Ann Lee");
        Engine.LoadLevel(1);
    }

    static bool Loads(string level) { return Engine.RunUntil(() => Engine.LoadedLevelName == level && !Game.IsLoading, 2f); }

    /// <summary>
    /// Returns Bob's participant so that callers can deliver further packets as him.
    /// </summary>
    static GP_Participant Lobby()
    {
        Start();
        var bob = QuickMatch();
        Rtm.Deliver(bob, Wire(PacketType.UserName, Encoding.UTF8.GetBytes("Bob")));
        Rtm.Deliver(bob, Version(1, 0));
        Assert.True(Loads("CustomGame"));
        Engine.Step();
        return bob;
    }

    /// <summary>
    /// A packet is one type byte followed by the payload: Wire(PlayerReady, 1) gives {
    /// (byte)PlayerReady, 1 }.
    /// </summary>
    static byte[] Wire(PacketType type, params byte[] payload) { return new[] { (byte)type }.Concat(payload).ToArray(); }

    /// <summary>
    /// Major and minor each take the first of four bytes, so Version(1, 0) gives the type byte and
    /// then 1, 0, 0, 0, 0, 0, 0, 0.
    /// </summary>
    static byte[] Version(byte major, byte minor) { return Wire(PacketType.GameVersion, major, 0, 0, 0, minor, 0, 0, 0); }

    static GP_Participant QuickMatch()
    {
        MenuScene.Root.BTN_QuickMatch(null);
        return Rtm.OpponentJoins("g-bob", "Bob Stone");
    }

    static void Answer() { AndroidMessage.Current.Answer(); }

    [Fact]
    public void PanelAndMenuShowSignInStateAndAskToSignInFirst()
    {
        Start(signedIn: false);
        Engine.Step();
        var panel = MenuScene.Panel;
        // While signed out, the panel shows [Sign in] and quick match asks for sign-in first.
        // Signing in and answering YES updates the name but enters no match.
        Assert.Equal("[Sign in]", panel.DisplayNameLabel.text);
        MenuScene.Root.BTN_QuickMatch(null);
        Assert.Equal("Sign in to Google Play", AndroidDialog.Current.Title);
        GooglePlayManager.Instance.Account = new GooglePlayerTemplate("g-ann", "Ann Lee");
        AndroidDialog.Current.Answer(AndroidDialogResult.YES);
        Assert.Equal("Ann Lee", panel.DisplayNameLabel.text);
        Assert.False(Game.Network.IsInMatch);

        // Of these presses, only Achievements and Leaderboards open a service screen, and the
        // modal collider is left active.
        foreach (var button in new[] { "SignIn", "ModalCollider", "SignIn", "Achievements", "Leaderboards" }) MenuScenes.Press(panel, button);
        Assert.Equal(new[] { "Achievements", "Leaderboards" }, GooglePlayManager.Instance.OpenedScreens);
        Assert.True(panel.ModalCollider.activeSelf);
        // Signing out clears the name and hides the modal collider. Signing in again restores the
        // name with no spinner and input on.
        MenuScenes.Press(panel, "SignOut");
        Assert.Equal("[Sign in]", panel.DisplayNameLabel.text);
        Assert.False(panel.ModalCollider.activeSelf);
        MenuScenes.Press(panel, "SignIn");
        Assert.Equal("Ann Lee", panel.DisplayNameLabel.text);
        Assert.True(!Engine.ActivityIndicator && Game.IsInputEnabled);
    }

    [Fact]
    public void QuickMatchFormsRoomSendsNameAndVersionAndMatchingVersionOpensSetupWhoseReturnLeaves()
    {
        var bob = Lobby();
        // Ann hosts and Bob is player 2. Ann sends her name as "Ann", not the account's "Ann Lee",
        // followed by version 1.0. Bob's name comes from his UserName packet rather than from his
        // join.
        Assert.Equal(new[] { "WaitingRoom" }, Rtm.OpenedScreens);
        Assert.True(Game.Network.IsMatchHost);
        Assert.Equal(2, Game.Network.RemotePlayer.PlayerID);
        Assert.Equal(new[] { Wire(PacketType.UserName, Encoding.UTF8.GetBytes("Ann")), Version(1, 0) }, Rtm.SentData);
        Assert.Equal(GameMode.Multiplayer, Game.GameMode);
        Assert.Equal("Bob", Game.Network.RemotePlayer.UserName);
        GooglePlayConnection.Instance.Disconnect();                // the sign-in drops and comes back in the match
        GooglePlayConnection.Instance.Connect();
        Assert.True(Game.Network.IsMatchHost && Game.Network.RemotePlayer.UserName == "Bob");
        // Bob's ready state is not carried over. After Return the room is closed and no message
        // shows, and a later skirmish setup shows side 2 as not ready.
        Rtm.Deliver(bob, Wire(PacketType.PlayerReady, 1));
        MenuScenes.Press(CustomGameScene.Root, "Return");
        Assert.Equal(GP_RTM_RoomStatus.ROOM_STATUS_NONE, Rtm.currentRoom.status);
        Assert.Null(AndroidMessage.Current);
        Assert.True(Loads("Menu"));
        Game.PlaySkirmish();
        Assert.True(Loads("CustomGame"));
        Engine.Step();
        Assert.False(CustomGameScene.Root.Player2ReadyIndicator.activeSelf);
    }

    [Fact]
    public void AcceptedInvitationJoinsTheInvitersRoomAndIdsSortAsOnBothSides()
    {
        Start();
        var invite = GooglePlayInvitationManager.Instance.Invite("a-zoe", "Zoe Park");
        // Accepting the invite joins the inviter's room as player 2, with the inviter as player 1,
        // and sends two packets.
        Assert.Equal("Zoe Park invites you to a battle.", AndroidDialog.Current.Message);
        AndroidDialog.Current.Answer(AndroidDialogResult.YES);
        Assert.True(Game.Network.IsInMatch);
        Assert.Equal(2, Game.Network.LocalPlayer.PlayerID);
        Assert.Equal(invite.Participant.id, Game.Network.GetPlayer(1).ID);
        Assert.Equal(2, Rtm.SentData.Count);
    }

    [Fact]
    public void InvitationsAreDeclinedOrAcceptedFromTheInboxAndInvitesFormRooms()
    {
        Start();
        var invitations = GooglePlayInvitationManager.Instance;
        var invite = invitations.Invite("g-cy", "Cy");
        // Answering NO declines the invite by its id. An invite accepted from the inbox enters the
        // match instead, and answering its dialog NO afterwards declines nothing more.
        AndroidDialog.Current.Answer(AndroidDialogResult.NO);
        Assert.Equal(new[] { invite.Id }, invitations.Declined);
        invite = invitations.Invite("g-cy", "Cy");
        Game.Network.ShowInvitations();
        invitations.AcceptFromInbox(invite.Id);
        Assert.True(Game.Network.IsInMatch);
        AndroidDialog.Current.Answer(AndroidDialogResult.NO);
        Assert.Single(invitations.Declined);

        Game.Network.LeaveGame();
        Game.Network.InvitePlayers();
        Rtm.OpponentJoins("g-bob", "Bob Stone");
        Assert.True(Game.Network.IsInMatch);
        Assert.Equal(new[] { "InvitationInbox", "InvitePlayers", "WaitingRoom" }, Rtm.OpenedScreens);
    }

    [Theory]
    [InlineData(1, 1, "Update required")]
    [InlineData(0, 5, "Version mismatch")]
    public void NewerOrDifferentVersionShowsItsDialogAndLeaves(byte major, byte minor, string header)
    {
        // The local side sends version 1.0, so 1.1 gives "Update required" and 0.5 gives "Version
        // mismatch". Either way the match ends, and answering returns to the menu.
        Start();
        Rtm.Deliver(QuickMatch(), Version(major, minor));
        Assert.Equal(header, AndroidMessage.Current.Title);
        Assert.False(Game.Network.IsInMatch);
        Answer();
        Assert.True(Game.IsLoading && Loads("Menu"));
    }

    [Fact]
    public void DeclinedOrLeavingPeerEndsTheRoomAndReturnsToMenu()
    {
        Start();
        Game.Network.InvitePlayers();
        // A declining peer ends the room with no message. A leaving peer closes the room and shows
        // "Opponent left", and answering it returns to the menu.
        Rtm.OpponentDeclines("g-bob");
        Assert.False(Game.Network.IsInMatch);
        Assert.Null(AndroidMessage.Current);

        QuickMatch();
        Rtm.OpponentLeaves();
        Assert.Equal(GP_RTM_RoomStatus.ROOM_STATUS_NONE, Rtm.currentRoom.status);
        Assert.Equal("Opponent left", AndroidMessage.Current.Title);
        Answer();
        Assert.Null(AndroidMessage.Current);
        Assert.True(Loads("Menu"));
    }

    [Fact]
    public void WithdrawnInvitationOrSignedOutMatchFailsToJoin()
    {
        Start();
        GooglePlayInvitationManager.Instance.Invite("g-cy", "Cy");
        // Clearing Pending withdraws the invite before YES, so joining fails with "Could not
        // join". A signed-out quick game fails the same way and opens no screen.
        GooglePlayInvitationManager.Instance.Pending.Clear();
        AndroidDialog.Current.Answer(AndroidDialogResult.YES);
        Assert.Equal("Could not join", AndroidMessage.Current.Title);
        Answer();

        Game.Network.SignOut();
        Game.Network.StartQuickGame();
        Assert.Equal("Could not join", AndroidMessage.Current.Title);
        Assert.Empty(Rtm.OpenedScreens);
    }

    [Fact]
    public void OnlineLobbyFromQuickMatchToBothReadyLoadsTheBattle()
    {
        var bob = Lobby();
        CustomGameScene.Root.BTN_PlayOrReady();
        Assert.True(CustomGameScene.Root.Player1ReadyIndicator.activeSelf);
        // Both sides being ready loads the battle with players in the order Ann, Bob. Losing the
        // room afterwards shows "Disconnected".
        Assert.Equal(Wire(PacketType.PlayerReady, 1), Rtm.SentData.Last());
        Rtm.Deliver(bob, Wire(PacketType.PlayerReady, 1));
        Assert.True(Loads("Battle"));
        Assert.Equal(GameMode.Multiplayer, Game.GameMode);
        Assert.Equal(new[] { "Ann", "Bob" }, Game.Controller.Players.Select(p => p.Name));
        Rtm.LeaveRoom(); // the room is lost
        Assert.Equal("Disconnected", AndroidMessage.Current.Title);
    }

    [Fact]
    public void UnlockAchievementReachesTheServiceOnlyWhenSignedIn()
    {
        Start(signedIn: false);
        // An unlock made while signed out is dropped, not kept: after sign-in, only the later
        // achievement reaches the service.
        Game.Network.UnlockAchievement(Achievement.ANewBeginning);
        Assert.Empty(GooglePlayManager.Instance.UnlockedAchievements);
        GooglePlayManager.Instance.Account = new GooglePlayerTemplate("g-ann", "Ann Lee");
        Game.Network.SignIn();
        Game.Network.UnlockAchievement(Achievement.TheRoadToRevolution);
        Assert.Equal(new[] { "YOUR_ACHIEVEMENT_ID_THE_ROAD_TO_REVOLUTION" }, GooglePlayManager.Instance.UnlockedAchievements);
    }

    [Fact]
    public void PacketWritesAndReadsBoolsAndIntsInOrderWithTypeAndSender()
    {
        var sent = new GameNetworkPacket(PacketType.PlayerReady);
        sent.Write(true);
        // -70000 is negative and needs more than 16 bits, so it checks a full signed int between
        // the two bools.
        sent.Write(-70000);
        sent.Write(false);
        var bob = new GameNetworkPlayer("p:g-bob", 2, "Bob Stone");
        var received = new GameNetworkPacket(PacketType.PlayerReady, sent.GetBytes(), bob);
        Assert.Equal(PacketType.PlayerReady, received.Type);
        Assert.Same(bob, received.Sender);
        Assert.True(received.ReadBool());
        Assert.Equal(-70000, received.ReadInt());
        Assert.False(received.ReadBool());
        Assert.Throws<EndOfStreamException>(() => received.ReadBool());
    }

    [Fact]
    public void SteamPlayerCarriesItsSteamIdAndItsStringAsId()
    {
        var id = new CSteamID(76561198000000042UL);
        var player = new SteamNetworkPlayer(id, 2, "Ann Lee");
        Assert.Equal(id, player.SteamID);
        // The ID is the SteamID's 64-bit value written in decimal.
        Assert.Equal("76561198000000042", player.ID);
    }
}
