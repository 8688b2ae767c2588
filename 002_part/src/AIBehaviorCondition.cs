using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class AIBehaviorCondition
{
    protected AIBehaviorCondition(ConditionType type) { throw new System.NotImplementedException(); }
    public abstract bool IsSet(bool isFirstPass);
    protected AIBehaviorCondition() { }
    public enum ConditionType { Damage, Defensive, Rune, Random, RavenPower }
}
