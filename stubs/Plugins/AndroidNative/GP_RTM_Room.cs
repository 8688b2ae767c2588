using System.Collections.Generic;

// Stands in for the Android native plug-in's real-time room: its status and participants (the local one first).
public class GP_RTM_Room
{
    public GP_RTM_RoomStatus status;
    public List<GP_Participant> participants = new List<GP_Participant>();
}
