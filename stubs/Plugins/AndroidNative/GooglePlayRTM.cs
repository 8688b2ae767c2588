using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayRTM : SA.Common.Pattern.Singleton<GooglePlayRTM>
{
    public static event Action<string[]> ActionPeerDeclined;
    public static event Action<string[]> ActionPeerLeft;
    public static event Action<GP_RTM_Network_Package> ActionDataRecieved;
    public static event Action<GP_GamesStatusCodes> ActionRoomCreated;
    public static event Action<GP_GamesStatusCodes> ActionJoinedRoom;
    public static event Action<GP_RTM_Result> ActionLeftRoom;
    public static event Action<GP_GamesStatusCodes> ActionRoomConnected;
    public static event Action<GP_Invite> ActionInvitationReceived;
    public static event Action<AndroidActivityResult> ActionWatingRoomIntentClosed;
    public GP_RTM_Room currentRoom { get; }
    public void FindMatch(int minPlayers, int maxPlayers) { throw new System.NotImplementedException(); }
    public void OpenInvitationBoxUI(int minPlayers, int maxPlayers) { throw new System.NotImplementedException(); }
    public void OpenInvitationInBoxUI() { throw new System.NotImplementedException(); }
    public void LeaveRoom() { throw new System.NotImplementedException(); }
    public void SendDataToAll(byte[] data, GP_RTM_PackageType sendType) { throw new System.NotImplementedException(); }
    public void ShowWaitingRoomIntent() { throw new System.NotImplementedException(); }
    public void AcceptInvitation(string invitationId) { throw new System.NotImplementedException(); }
    public void DeclineInvitation(string invitationId) { throw new System.NotImplementedException(); }
}
