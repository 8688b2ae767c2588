using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GP_Invite
{
    public string Id;
    public GP_Participant Participant;
    public GP_InvitationType InvitationType;
}
