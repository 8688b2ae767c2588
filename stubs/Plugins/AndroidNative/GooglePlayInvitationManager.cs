using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayInvitationManager : SA.Common.Pattern.Singleton<GooglePlayInvitationManager>
{
    public static event Action<GP_Invite> ActionInvitationReceived;
    public static event Action<GP_Invite> ActionInvitationAccepted;
    public void RegisterInvitationListener() { throw new System.NotImplementedException(); }
}
