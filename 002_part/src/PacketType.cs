using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum PacketType : byte { UserName, GameVersion, PlayerReady }
