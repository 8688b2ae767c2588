using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum UnitType { Warrior, Assassin, Ranger, Wizard, Healer }
