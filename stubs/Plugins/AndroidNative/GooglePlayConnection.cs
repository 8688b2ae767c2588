using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayConnection : SA.Common.Pattern.Singleton<GooglePlayConnection>
{
    public static event Action ActionPlayerConnected;
    public static event Action ActionPlayerDisconnected;
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
    public static GPConnectionState State { get; }
    public bool IsConnected { get; }
    public void Connect() { throw new System.NotImplementedException(); }
    public void Disconnect() { throw new System.NotImplementedException(); }
}
