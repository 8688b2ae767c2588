using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface IGameNetworkService
{
    event Action<IGameNetworkService> AuthenticationChanged;
    event Action GameStarted;
    event Action<GameNetworkPacket> PacketReceived;
    event Action Disconnected;
    event Action PlayerDisconnected;
    event Action<string> JoinGameFailed;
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
