/*
 * Adapts a Google Play Games sign-in and real-time multiplayer layer to the game's
 * IGameNetworkService interface. Init subscribes private handlers to the connection, room and
 * invitation events, then signs in; those handlers keep the local player and the player list
 * current and turn plugin callbacks into this class's events. Once a room connects, StartGame
 * numbers the players and sends the local name and build version. A received version packet either
 * raises GameStarted or shows a dialog and leaves the room. Outgoing messages are one type byte
 * followed by a payload, sent reliably to all peers, and incoming data is split back the same way.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;

public class GooglePlayGames : IGameNetworkService {
	/// <summary>
	/// Achievement IDs handed to UnlockAchievementById, one for each Achievement case that method
	/// handles.
	/// </summary>
	private const string ACHIEVEMENT_A_NEW_BEGINNING = "YOUR_ACHIEVEMENT_ID_A_NEW_BEGINNING";
	private const string ACHIEVEMENT_BROTHER_CAN_YOU_HEAR_ME = "YOUR_ACHIEVEMENT_ID_BROTHER_CAN_YOU_HEAR_ME";
	private const string ACHIEVEMENT_THE_PATH_THAT_DIVIDES = "YOUR_ACHIEVEMENT_ID_THE_PATH_THAT_DIVIDES";
	private const string ACHIEVEMENT_HYMN_OF_A_THOUSAND_VOICES = "YOUR_ACHIEVEMENT_ID_HYMN_OF_A_THOUSAND_VOICES";
	private const string ACHIEVEMENT_THE_ROAD_TO_REVOLUTION = "YOUR_ACHIEVEMENT_ID_THE_ROAD_TO_REVOLUTION";

	/// <summary>
	/// Replaced with a new object on sign-in and sign-out, so a reference taken earlier from
	/// LocalPlayer no longer points to the current local player; StartGame puts it at index 0 of
	/// _players.
	/// </summary>
	private GameNetworkPlayer _localPlayer;
	/// <summary>
	/// Empty until StartGame runs and again after OnLeftRoom, so the LINQ queries below then return
	/// null or, for All, true.
	/// </summary>
	private readonly List<GameNetworkPlayer> _players;

	public GooglePlayGames() {
		_localPlayer = new GameNetworkPlayer();
		_players = new List<GameNetworkPlayer>();
	}

	public event Action<IGameNetworkService> AuthenticationChanged;
	public event Action GameStarted;
	public event Action<GameNetworkPacket> PacketReceived;
	public event Action Disconnected;
	public event Action PlayerDisconnected;
	public event Action<string> JoinGameFailed;

	#region Properties

	public string ServiceName { get { return "Google Play"; } }

	public bool IsInitialized { get { return GooglePlayConnection.HasInstance; } }
	public bool IsSignedIn { get { return GooglePlayConnection.Instance.IsConnected; } }
	public bool IsInMatch { get { return GooglePlayRTM.Instance.currentRoom.status == GP_RTM_RoomStatus.ROOM_STATUS_ACTIVE; } }
	/// <summary>
	/// The host is the peer whose room participant ID sorts first, because StartGame gives PlayerID
	/// 1 to index 0 of the ordinally sorted participants.
	/// </summary>
	public bool IsMatchHost { get { return IsInMatch && _localPlayer.PlayerID == 1; } }

	public GameNetworkPlayer LocalPlayer { get { return _localPlayer; } }
	public GameNetworkPlayer RemotePlayer {
		get {
			if (_players == null)
				return null;

			// Reference comparison: returns the first entry that is not the current _localPlayer
			// object, which with two players is the opponent.
			return _players.FirstOrDefault(p => p != LocalPlayer);
		}
	}
	public IEnumerable<GameNetworkPlayer> Players { get { return _players; } }

	public bool IsAllPlayersReady {
		get {
			// Requires an active room, because All over an empty list is true.
			return IsInMatch && _players.All(p => p.IsReady);
		}
	}
	public bool IsAllPlayersFinishedLoading {
		get {
			// Has no IsInMatch check, so with an empty list this returns true.
			return _players.All(p => p.IsFinishedLoading);
		}
	}

	#endregion

	public void Init() {
		// Init only proceeds while no connection singleton exists; running it twice would
		// subscribe every handler twice and double each callback.
		if (IsInitialized) {
			UnityEngine.Debug.LogWarning("GooglePlayGames::Init - already initialized!");
			return;
		}

		// Authentication events
		GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
		GooglePlayConnection.ActionConnectionResultReceived += OnConnectionResult;
		// Real-time match events
		GooglePlayRTM.ActionPeerDeclined += OnPeerDeclined;
		GooglePlayRTM.ActionPeerLeft += OnPeerLeft;
		GooglePlayRTM.ActionDataRecieved += OnDataReceived;
		GooglePlayRTM.ActionRoomCreated += OnCreatedRoom;
		GooglePlayRTM.ActionJoinedRoom += OnJoinedRoom;
		GooglePlayRTM.ActionLeftRoom += OnLeftRoom;
		GooglePlayRTM.ActionRoomConnected += OnRoomConnected;
		GooglePlayRTM.ActionInvitationReceived += OnInvitationReceived;
		GooglePlayRTM.ActionWatingRoomIntentClosed += OnWaitingRoomDismissed;
		// Invitation events
		GooglePlayInvitationManager.ActionInvitationReceived += OnInvitationReceived;
		GooglePlayInvitationManager.ActionInvitationAccepted += OnInvitationAccepted;
		GooglePlayInvitationManager.Instance.RegisterInvitationListener();

		// When already connected, the connected handler runs at once to fill in the local player
		// and raise AuthenticationChanged instead of waiting for a new connection.
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			OnPlayerConnected();
		}
		else {
			GooglePlayConnection.Instance.Connect();
		}
	}

	public void SignIn() {
		// Only acts from the disconnected state; in any other state the call does nothing.
		if (GooglePlayConnection.State == GPConnectionState.STATE_DISCONNECTED) {
			GooglePlayConnection.Instance.Connect();
		}
	}

	public void SignOut() {
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			GooglePlayConnection.Instance.Disconnect();
		}
	}

	public void ShowAchievements() {
		GooglePlayManager.Instance.ShowAchievementsUI();
	}

	public void ShowLeaderboards() {
		GooglePlayManager.Instance.ShowLeaderBoardsUI();
	}

	public void StartQuickGame() {
		GooglePlayRTM.Instance.FindMatch(1, 1);
	}

	public void InvitePlayers() {
		GooglePlayRTM.Instance.OpenInvitationBoxUI(1, 1);
	}

	public void ShowInvitations() {
		GooglePlayRTM.Instance.OpenInvitationInBoxUI();
	}

	public void LeaveGame() {
		GooglePlayRTM.Instance.LeaveRoom();
	}

	/// <summary>
	/// A packet with no payload goes out as the single type byte.
	/// </summary>
	public void Send(PacketType packetType) {
		Send(packetType, null);
	}
	public void Send(GameNetworkPacket packet) {
		Send(packet.Type, packet.GetBytes());
	}

	public GameNetworkPlayer GetPlayer(int playerID) {
		if (_players == null)
			return null;

		return _players.FirstOrDefault(p => p.PlayerID == playerID);
	}

	/// <summary>
	/// When not signed in, or for an Achievement value without a case, nothing is unlocked and no
	/// error is raised.
	/// </summary>
	public void UnlockAchievement(Achievement achievement) {
		if (!IsSignedIn)
			return;

		switch (achievement) {
			case Achievement.ANewBeginning:
				GooglePlayManager.Instance.UnlockAchievementById(ACHIEVEMENT_A_NEW_BEGINNING);
				break;
			case Achievement.BrotherCanYouHearMe:
				GooglePlayManager.Instance.UnlockAchievementById(ACHIEVEMENT_BROTHER_CAN_YOU_HEAR_ME);
				break;
			case Achievement.ThePathThatDivides:
				GooglePlayManager.Instance.UnlockAchievementById(ACHIEVEMENT_THE_PATH_THAT_DIVIDES);
				break;
			case Achievement.HymnOfAThousandVoices:
				GooglePlayManager.Instance.UnlockAchievementById(ACHIEVEMENT_HYMN_OF_A_THOUSAND_VOICES);
				break;
			case Achievement.TheRoadToRevolution:
				GooglePlayManager.Instance.UnlockAchievementById(ACHIEVEMENT_THE_ROAD_TO_REVOLUTION);
				break;
		}
	}

	public void ResetAchievements() {
		// No way to do this from Google's API
	}

	#region Private methods

	/// <summary>
	/// Wire format shared with OnDataReceived: byte 0 is the PacketType and the rest is the
	/// payload, e.g. a 3-byte payload becomes the 4-byte buffer [type, p0, p1, p2].
	/// </summary>
	private void Send(PacketType type, byte[] parameters) {
		// Allocate one byte for the packet type plus the parameters
		var paramsLength = parameters != null ? parameters.Length : 0;
		var dataBuffer = new byte[paramsLength + 1];

		// Copy type at first index
		dataBuffer[0] = (byte)type;

		// Copy parameters buffer
		if (parameters != null && parameters.Length > 0) {
			parameters.CopyTo(dataBuffer, 1);
		}

		// Reliable delivery
		GooglePlayRTM.Instance.SendDataToAll(dataBuffer, GP_RTM_PackageType.RELIABLE);
	}

	/// <summary>
	/// Called once the room connects; rebuilds _players with the local player first, then one entry
	/// per other participant.
	/// </summary>
	private void StartGame() {
		_players.Clear();
		_players.Add(_localPlayer);

		var participants = GooglePlayRTM.Instance.currentRoom.participants;
		// Sorting by participant ID gives every peer the same order, so all of them compute the
		// same 1-based PlayerIDs; with IDs "p2" and "p1", "p1" gets 1 and "p2" gets 2.
		participants.Sort((p1, p2) => String.Compare(p1.id, p2.id, StringComparison.Ordinal));
		for (int i = 0; i < participants.Count; ++i) {
			var participant = participants[i];

			// If this is me, give local player their ID
			if (participant.playerId == _localPlayer.ID) {
				_localPlayer.PlayerID = i + 1;
			}
			else {
				// Assign remote player ID
				var remotePlayer = new GameNetworkPlayer(participant.id, i + 1, participant.DisplayName);
				_players.Add(remotePlayer);
			}
		}
		// Readiness starts false for the new match; the UserName and GameVersion packets follow.
		_localPlayer.IsReady = false;

		// Send data as well
		Send(PacketType.UserName, Encoding.UTF8.GetBytes(_localPlayer.UserName));
		// Two ints, major then minor, which OnDataReceived on the other peer reads back in that
		// order.
		var version = new GameNetworkPacket(PacketType.GameVersion);
		version.Write(BuildInfo.MajorVersion);
		version.Write(BuildInfo.MinorVersion);
		Send(version);
	}

	#endregion

	#region GP+ Events

	private void OnConnectionResult(GooglePlayConnectionResult result) {
		if (UnityEngine.Debug.isDebugBuild) {
			UnityEngine.Debug.Log(result.code.ToString());
		}
	}

	private void OnPlayerConnected() {
		if (UnityEngine.Debug.isDebugBuild) {
			UnityEngine.Debug.Log("OnPlayerConnected");
		}

		// Set local player info
		if (IsSignedIn) {
			var player = GooglePlayManager.Instance.player;

			// The short name is the first space-separated word of the trimmed name, e.g. "Ann Lee"
			// gives "Ann"; the full trimmed name becomes the display name.
			var userName = player.name.Trim().Split(' ')[0];
			_localPlayer = new GameNetworkPlayer(player.playerId, userName, player.name.Trim());

			// A sign-in during a match takes the local player's place, which StartGame put first,
			// with its PlayerID and ready flag, and re-sends the name so the opponent sees it.
			if (IsInMatch) {
				_localPlayer.PlayerID = _players[0].PlayerID;
				_localPlayer.IsReady = _players[0].IsReady;
				_players[0] = _localPlayer;
				Send(PacketType.UserName, Encoding.UTF8.GetBytes(_localPlayer.UserName));
			}
		}

		// Raised even when IsSignedIn is false, so listeners need to check it themselves.
		if (AuthenticationChanged != null)
			AuthenticationChanged.Invoke(this);
	}

	private void OnPlayerDisconnected() {
		if (UnityEngine.Debug.isDebugBuild) {
			UnityEngine.Debug.Log("OnPlayerDisconnected");
		}

		// A blank player; _players is left untouched, so during a match index 0 still holds the
		// previous local entry.
		_localPlayer = new GameNetworkPlayer();

		if (AuthenticationChanged != null)
			AuthenticationChanged.Invoke(this);
	}

	private void OnPeerDeclined(string[] participantsids) {
		if (UnityEngine.Debug.isDebugBuild) {
			UnityEngine.Debug.Log("OnPeerDeclined");
		}

		// Any decline ends the attempt by leaving the room.
		LeaveGame();
	}

	private void OnPeerLeft(string[] participantsids) {
        if (UnityEngine.Debug.isDebugBuild) {
            UnityEngine.Debug.Log("OnPeerLeft");
        }

		// Tell the game we disconnected
		PlayerDisconnected();

        // The game is told of the opponent's loss before this peer leaves the room.
        LeaveGame();
    }

	private void OnCreatedRoom(GP_GamesStatusCodes status) {
        if (UnityEngine.Debug.isDebugBuild) {
            UnityEngine.Debug.Log("OnCreatedRoom: " + status);
        }

        // On success the waiting-room screen is shown; any other status is reported through
        // JoinGameFailed as the status name.
        if (status == GP_GamesStatusCodes.STATUS_OK) {
			GooglePlayRTM.Instance.ShowWaitingRoomIntent();
        }
		else {
			JoinGameFailed(status.ToString());
		}
    }

	private void OnRoomConnected(GP_GamesStatusCodes status) {
		if (UnityEngine.Debug.isDebugBuild) {
			UnityEngine.Debug.Log("OnRoomConnected: " + status.ToString());
		}

		// Room is connected (auto-matched) - we can start the game
		if (status == GP_GamesStatusCodes.STATUS_OK) {
			// The only place StartGame is called, so no player numbering or version exchange
			// happens before the room connects.
			StartGame();
		}
	}

	private void OnJoinedRoom(GP_GamesStatusCodes status) {
        if (UnityEngine.Debug.isDebugBuild) {
            UnityEngine.Debug.Log("OnJoinedRoom: " + status);
        }

		if (status != GP_GamesStatusCodes.STATUS_OK) {
			JoinGameFailed(status.ToString());
		}
    }

	private void OnLeftRoom(GP_RTM_Result result) {
		if (UnityEngine.Debug.isDebugBuild) {
			UnityEngine.Debug.Log("OnLeftRoom: " + result.status);
		}

		// Clearing here makes the player-list properties fall back to their empty-list results.
		_players.Clear();

		Disconnected();
	}

	private void OnDataReceived(GP_RTM_Network_Package package) {
		// Null when the sender is not in _players, e.g. a packet arriving before StartGame; the
		// packet is then built with a null player.
		var player = _players.Find(p => p.ID == package.participantId);

		// Ignore packets without a type byte
		if (package.buffer == null || package.buffer.Length < 1)
			return;

		// Get packet type and buffer
		var packetType = (PacketType)package.buffer[0];
		// Payload without the type byte; a one-byte packet gives an empty payload.
		var buffer = new byte[package.buffer.Length - 1];
		if (package.buffer.Length > 1) {
			Array.Copy(package.buffer, 1, buffer, 0, buffer.Length);
		}

		if(UnityEngine.Debug.isDebugBuild) {
			UnityEngine.Debug.Log("OnRealTimeMessageReceived: " + packetType + " len: " + package.buffer.Length);
		}

		// Deserialize packet here
		var packet = new GameNetworkPacket(packetType, buffer, player);
		if (packet.Type == PacketType.GameVersion) {
			var major = packet.ReadInt();
			var minor = packet.ReadInt();
			// Major is compared first, then minor: local 1.2 against remote 1.3 or 2.0 asks for an
			// update, local 1.3 against remote 1.2 reports a mismatch, and 1.2 against 1.2 starts
			// the game. Both dialogs pass Game.LoadMenu as their callback.
			if (BuildInfo.MajorVersion < major || (BuildInfo.MajorVersion == major && BuildInfo.MinorVersion < minor)) {
				// Remote player's version is too new - ask to update
				var header = Localization.Get("UPDATE_REQUIRED_HEADER");
				var body = Localization.Get("UPDATE_REQUIRED_BODY");
				GUINativeDialog.Show(header, body, Game.LoadMenu);
				LeaveGame();
			}
			else if (BuildInfo.MajorVersion != major || BuildInfo.MinorVersion != minor) {
				// Versions differ - report the mismatch
				var header = Localization.Get("VERSION_MISMATCH_HEADER");
				var body = Localization.Get("VERSION_MISMATCH_BODY");
				GUINativeDialog.Show(header, body, Game.LoadMenu);
				LeaveGame();
			}
			else {
				// Versions match - start the game
				GameStarted();
			}
		}
		else {
			// All other packet types are handed to PacketReceived without any decoding here.
			PacketReceived(packet);
		}
	}

	private void OnInvitationReceived(GP_Invite invite) {
		if (UnityEngine.Debug.isDebugBuild) {
			UnityEngine.Debug.Log("Invitation received, ID: " + invite.Id + ", Name: " + invite.Participant.DisplayName);
		}

		// Only real-time invitations get a dialog; other types are ignored.
		if (invite.InvitationType != GP_InvitationType.TYPE_REAL_TIME)
			return;

		var body = String.Format(Localization.Get("INVITATION_SENDER"), invite.Participant.DisplayName);
		// Accepting loads the menu first when a game controller exists, then accepts the
		// invitation; dismissing declines it.
		GUINativeDialog.Show(Localization.Get("INVITATION_RECEIVED"), body, Localization.Get("INVITATION_ACCEPT"), Localization.Get("INVITATION_DISMISS"),
		                     () => { if (Game.Controller != null) Game.LoadMenu(); GooglePlayRTM.Instance.AcceptInvitation(invite.Id); },
		                     () => GooglePlayRTM.Instance.DeclineInvitation(invite.Id));
	}

	private void OnInvitationAccepted(GP_Invite invite) {
		if (UnityEngine.Debug.isDebugBuild) {
			UnityEngine.Debug.Log("Invitation accepted, ID: " + invite.Id + ", Name: " + invite.Participant.DisplayName);
		}

		if (invite.InvitationType != GP_InvitationType.TYPE_REAL_TIME)
			return;

		// Same steps as the accept button in OnInvitationReceived, without a dialog.
		if (Game.Controller != null)
			Game.LoadMenu();
		GooglePlayRTM.Instance.AcceptInvitation(invite.Id);
	}

	private void OnWaitingRoomDismissed(AndroidActivityResult result) {
		if (UnityEngine.Debug.isDebugBuild) {
			UnityEngine.Debug.Log("OnWaitingRoomDismissed");
		}

		// A cancelled or failed waiting room makes this peer leave the room.
		if (!result.IsSucceeded)
			LeaveGame();
	}

	#endregion
}
