/*
 * Passes on the first pass with a SuccessFactor percent chance, since Range(0, 100) yields 0 to
 * 99, and always passes on later passes.
 */
using UnityEngine;
using System;


public class AIRandomCondition : AIBehaviorCondition
{
    public int SuccessFactor = 50;

    public AIRandomCondition()
        : base(ConditionType.Random)
    { }


    public override bool IsSet(bool isFirstPass)
    {
        return !isFirstPass ||
               UnityEngine.Random.Range(0, 100) < SuccessFactor;
    }

}
