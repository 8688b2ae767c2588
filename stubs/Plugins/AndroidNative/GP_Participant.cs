using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GP_Participant
{
    public string id { get; }
    public string playerId { get; }
    public string DisplayName { get; }
}
