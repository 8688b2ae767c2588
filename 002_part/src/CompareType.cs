using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum CompareType { Less, LessEqual, Equal, EqualLarger, Larger }
