using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GP_RTM_Network_Package
{
    public string participantId { get; }
    public byte[] buffer { get; }
}
