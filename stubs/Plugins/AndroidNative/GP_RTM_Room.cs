using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GP_RTM_Room
{
    public GP_RTM_RoomStatus status;
    public List<GP_Participant> participants;
}
