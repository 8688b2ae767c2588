using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameNetworkPlayer
{
    public GameNetworkPlayer() { throw new System.NotImplementedException(); }
    public GameNetworkPlayer(string id) { throw new System.NotImplementedException(); }
    public GameNetworkPlayer(string id, int playerId) { throw new System.NotImplementedException(); }
    public GameNetworkPlayer(string id, string userName, string displayName) { throw new System.NotImplementedException(); }
    public GameNetworkPlayer(string id, int playerId, string displayName) { throw new System.NotImplementedException(); }
    public string ID { get; }
    public int PlayerID { get; set; }
    public string UserName { get; set; }
    public string DisplayName { get; }
    public bool IsReady { get; set; }
    public bool IsFinishedLoading { get; }
}
