using System;
using System.Collections.Generic;

// Stands in for the Android native plug-in's Google Play invitation manager, in memory. The host side
// plays the inviting player: Invite delivers an invitation (reported once the game has registered its
// listener), AcceptFromInbox is the player picking it in the inbox or the notification.
public class GooglePlayInvitationManager : SA.Common.Pattern.Singleton<GooglePlayInvitationManager>
{
    static Action<GP_Invite> _received, _accepted;

    public static event Action<GP_Invite> ActionInvitationReceived { add { GPListeners.Check(); _received += value; } remove { _received -= value; } }
    public static event Action<GP_Invite> ActionInvitationAccepted { add { GPListeners.Check(); _accepted += value; } remove { _accepted -= value; } }

    internal static void Forget() { _received = _accepted = null; }

    bool _isListening;
    int _count;

    /// <summary>Host side: invitations neither accepted nor declined yet.</summary>
    public readonly List<GP_Invite> Pending = new List<GP_Invite>();
    /// <summary>Host side: ids of the invitations the game declined.</summary>
    public readonly List<string> Declined = new List<string>();

    public void RegisterInvitationListener() { _isListening = true; }

    /// <summary>Host side: another player invites the local one.</summary>
    public GP_Invite Invite(string fromPlayerId, string fromName, GP_InvitationType type = GP_InvitationType.TYPE_REAL_TIME)
    {
        var invite = new GP_Invite { Id = "inv-" + (++_count), Participant = new GP_Participant(fromPlayerId, fromName), InvitationType = type };
        Pending.Add(invite);
        if (_isListening && _received != null) _received(invite);
        return invite;
    }

    /// <summary>Host side: the player accepts a pending invitation outside the game's dialog.</summary>
    public void AcceptFromInbox(string invitationId)
    {
        var invite = Pending.Find(i => i.Id == invitationId);
        if (invite != null && _accepted != null) _accepted(invite);
    }

    /// <summary>Removes and gives the pending invitation with this id (null when there is none).</summary>
    internal GP_Invite Take(string invitationId)
    {
        var invite = Pending.Find(i => i.Id == invitationId);
        Pending.Remove(invite);
        return invite;
    }

    internal void Decline(string invitationId)
    {
        if (Take(invitationId) != null) Declined.Add(invitationId);
    }
}
