// Stands in for the Android native plug-in's Google Play invitation: its id, who sent it and its kind.
public class GP_Invite
{
    public string Id;
    public GP_Participant Participant;
    public GP_InvitationType InvitationType;
}
