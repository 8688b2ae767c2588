using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum MapDirections { North, NorthEast, East, SouthEast, South, SouthWest, West, NorthWest }
