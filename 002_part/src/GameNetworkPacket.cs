using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameNetworkPacket
{
    public GameNetworkPacket(PacketType type) { throw new System.NotImplementedException(); }
    public GameNetworkPacket(PacketType type, byte[] buffer, GameNetworkPlayer sender) { throw new System.NotImplementedException(); }
    public PacketType Type { get; }
    public void Write(bool value) { throw new System.NotImplementedException(); }
    public void Write(int value) { throw new System.NotImplementedException(); }
    public GameNetworkPlayer Sender { get; }
    public bool ReadBool() { throw new System.NotImplementedException(); }
    public int ReadInt() { throw new System.NotImplementedException(); }
    public byte[] GetBytes() { throw new System.NotImplementedException(); }
    protected GameNetworkPacket() { }
}
