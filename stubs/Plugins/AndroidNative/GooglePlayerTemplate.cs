using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayerTemplate
{
    public string playerId { get; }
    public string name { get; }
}
