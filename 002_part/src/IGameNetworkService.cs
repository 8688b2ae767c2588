using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface IGameNetworkService
{
    event Action<IGameNetworkService> AuthenticationChanged;
    string ServiceName { get; }
    bool IsSignedIn { get; }
    GameNetworkPlayer LocalPlayer { get; }
    GameNetworkPlayer RemotePlayer { get; }
    bool IsAllPlayersReady { get; }
    void SignIn();
    void SignOut();
    void ShowAchievements();
    void ShowLeaderboards();
    void StartQuickGame();
    void InvitePlayers();
    void ShowInvitations();
    void Send(GameNetworkPacket packet);
}
