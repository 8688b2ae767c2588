using System;
using System.Collections.Generic;

/// <summary>
/// An online game service: sign-in, a two-player match with its players and packets, achievements
/// and leaderboards. Game holds the one the program uses (Game.Network) and listens to its events.
/// </summary>
public interface IGameNetworkService {
	event Action<IGameNetworkService> AuthenticationChanged;
	event Action GameStarted;
	event Action<GameNetworkPacket> PacketReceived;
	event Action Disconnected;
	event Action PlayerDisconnected;
	event Action<string> JoinGameFailed;

	#region Properties

	string ServiceName { get; }
	bool IsInitialized { get; }
	bool IsSignedIn { get; }
	bool IsInMatch { get; }
	bool IsMatchHost { get; }
	GameNetworkPlayer LocalPlayer { get; }
	GameNetworkPlayer RemotePlayer { get; }
	IEnumerable<GameNetworkPlayer> Players { get; }
	bool IsAllPlayersReady { get; }
	bool IsAllPlayersFinishedLoading { get; }

	#endregion

	void Init();
	void SignIn();
	void SignOut();
	void ShowAchievements();
	void ShowLeaderboards();
	void StartQuickGame();
	void InvitePlayers();
	void ShowInvitations();
	void LeaveGame();
	void Send(PacketType packetType);
	void Send(GameNetworkPacket packet);
	GameNetworkPlayer GetPlayer(int playerID);
	void UnlockAchievement(Achievement achievement);
	void ResetAchievements();
}
