using System;
using System.Collections.Generic;

// Stands in for the Android native plug-in's Google Play real-time multiplayer: one two-player room in
// memory, no network. FindMatch and the invite screen create a room that waits for the opponent; accepting
// an invitation joins the inviter's room, which connects at once. The host side plays the opponent: joins,
// declines or leaves the room and delivers data; it reads the screens the game opened and the data it sent.
public class GooglePlayRTM : SA.Common.Pattern.Singleton<GooglePlayRTM>
{
    static Action<string[]> _peerDeclined, _peerLeft;
    static Action<GP_RTM_Network_Package> _data;
    static Action<GP_GamesStatusCodes> _created, _joined, _connected;
    static Action<GP_RTM_Result> _left;
    static Action<GP_Invite> _invitation;
    static Action<AndroidActivityResult> _waitingClosed;

    public static event Action<string[]> ActionPeerDeclined { add { GPListeners.Check(); _peerDeclined += value; } remove { _peerDeclined -= value; } }
    public static event Action<string[]> ActionPeerLeft { add { GPListeners.Check(); _peerLeft += value; } remove { _peerLeft -= value; } }
    public static event Action<GP_RTM_Network_Package> ActionDataRecieved { add { GPListeners.Check(); _data += value; } remove { _data -= value; } }
    public static event Action<GP_GamesStatusCodes> ActionRoomCreated { add { GPListeners.Check(); _created += value; } remove { _created -= value; } }
    public static event Action<GP_GamesStatusCodes> ActionJoinedRoom { add { GPListeners.Check(); _joined += value; } remove { _joined -= value; } }
    public static event Action<GP_RTM_Result> ActionLeftRoom { add { GPListeners.Check(); _left += value; } remove { _left -= value; } }
    public static event Action<GP_GamesStatusCodes> ActionRoomConnected { add { GPListeners.Check(); _connected += value; } remove { _connected -= value; } }
    /// <summary>Never raised by the stand-in: invitations come through GooglePlayInvitationManager.</summary>
    public static event Action<GP_Invite> ActionInvitationReceived { add { GPListeners.Check(); _invitation += value; } remove { _invitation -= value; } }
    public static event Action<AndroidActivityResult> ActionWatingRoomIntentClosed { add { GPListeners.Check(); _waitingClosed += value; } remove { _waitingClosed -= value; } }

    internal static void Forget()
    {
        _peerDeclined = _peerLeft = null;
        _data = null;
        _created = _joined = _connected = null;
        _left = null;
        _invitation = null;
        _waitingClosed = null;
    }

    GP_RTM_Room _room = new GP_RTM_Room();
    bool _isWaitingRoomShown;

    /// <summary>Host side: the screens the game opened, in order ("InvitePlayers", "InvitationInbox", "WaitingRoom").</summary>
    public readonly List<string> OpenedScreens = new List<string>();
    /// <summary>Host side: every message the game sent to the active room, in order.</summary>
    public readonly List<byte[]> SentData = new List<byte[]>();

    /// <summary>The current room; status ROOM_STATUS_NONE when there is none.</summary>
    public GP_RTM_Room currentRoom { get { return _room; } }

    public void FindMatch(int minPlayers, int maxPlayers) { CreateRoom(); }

    /// <summary>The invite screen: the invitation goes out at once to whoever the host lets join or decline.</summary>
    public void OpenInvitationBoxUI(int minPlayers, int maxPlayers)
    {
        OpenedScreens.Add("InvitePlayers");
        CreateRoom();
    }

    public void OpenInvitationInBoxUI() { OpenedScreens.Add("InvitationInbox"); }

    public void LeaveRoom()
    {
        if (_room.status == GP_RTM_RoomStatus.ROOM_STATUS_NONE) return;
        _room = new GP_RTM_Room();
        _isWaitingRoomShown = false;
        if (_left != null) _left(new GP_RTM_Result(GP_GamesStatusCodes.STATUS_OK));
    }

    /// <summary>Data reaches the others only in an active room; a copy is recorded.</summary>
    public void SendDataToAll(byte[] data, GP_RTM_PackageType sendType)
    {
        if (_room.status == GP_RTM_RoomStatus.ROOM_STATUS_ACTIVE) SentData.Add((byte[])data.Clone());
    }

    public void ShowWaitingRoomIntent()
    {
        OpenedScreens.Add("WaitingRoom");
        _isWaitingRoomShown = true;
    }

    public void AcceptInvitation(string invitationId)
    {
        var local = LocalParticipant();
        var invite = local != null ? GooglePlayInvitationManager.Instance.Take(invitationId) : null;
        if (invite == null)
        {
            if (_joined != null) _joined(local == null ? GP_GamesStatusCodes.STATUS_NOT_SIGNED_IN : GP_GamesStatusCodes.STATUS_INVITATION_NOT_FOUND);
            return;
        }
        _room = new GP_RTM_Room { status = GP_RTM_RoomStatus.ROOM_STATUS_CONNECTING };
        _room.participants.Add(invite.Participant);
        _room.participants.Add(local);
        if (_joined != null) _joined(GP_GamesStatusCodes.STATUS_OK);
        Connect();
    }

    public void DeclineInvitation(string invitationId) { GooglePlayInvitationManager.Instance.Decline(invitationId); }

    #region Host side: the test plays the opponent

    /// <summary>The opponent joins the room waiting for one (found by quick match, or the invitee accepted); the room connects.</summary>
    public GP_Participant OpponentJoins(string playerId, string displayName)
    {
        if (_room.status != GP_RTM_RoomStatus.ROOM_STATUS_CONNECTING) throw new InvalidOperationException("No room waits for an opponent.");
        var opponent = new GP_Participant(playerId, displayName);
        _room.participants.Add(opponent);
        Connect();
        return opponent;
    }

    /// <summary>The invited player declines.</summary>
    public void OpponentDeclines(string playerId)
    {
        if (_peerDeclined != null) _peerDeclined(new[] { new GP_Participant(playerId, "").id });
    }

    /// <summary>The opponent leaves the room.</summary>
    public void OpponentLeaves()
    {
        var local = LocalParticipant();
        var ids = _room.participants.FindAll(p => local == null || p.id != local.id).ConvertAll(p => p.id);
        _room.participants.RemoveAll(p => ids.Contains(p.id));
        if (_peerLeft != null) _peerLeft(ids.ToArray());
    }

    /// <summary>Delivers a message from a participant to the game.</summary>
    public void Deliver(GP_Participant from, byte[] data)
    {
        if (_data != null) _data(new GP_RTM_Network_Package(from.id, data));
    }

    #endregion

    GP_Participant LocalParticipant()
    {
        var player = GooglePlayManager.Instance.player;
        return player != null ? new GP_Participant(player.playerId, player.name) : null;
    }

    void CreateRoom()
    {
        var local = LocalParticipant();
        if (local != null)
        {
            _room = new GP_RTM_Room { status = GP_RTM_RoomStatus.ROOM_STATUS_CONNECTING };
            _room.participants.Add(local);
        }
        if (_created != null) _created(local != null ? GP_GamesStatusCodes.STATUS_OK : GP_GamesStatusCodes.STATUS_NOT_SIGNED_IN);
    }

    /// <summary>Everyone is in: the room turns active, and a shown waiting room closes with success.</summary>
    void Connect()
    {
        _room.status = GP_RTM_RoomStatus.ROOM_STATUS_ACTIVE;
        if (_connected != null) _connected(GP_GamesStatusCodes.STATUS_OK);
        if (!_isWaitingRoomShown) return;
        _isWaitingRoomShown = false;
        if (_waitingClosed != null) _waitingClosed(new AndroidActivityResult(true));
    }
}
