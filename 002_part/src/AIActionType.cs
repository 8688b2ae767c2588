using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum AIActionType { Spawn, Move, Rune, Attack }
