using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AIBehaviorTree
{
    public AIBehaviorTree(TextAsset behaviorData) { throw new System.NotImplementedException(); }
    public static AIBehaviorTree Current { get; }
    public GamePlayer Player { get; set; }
    public GamePlayer Enemy { get; set; }
    public List<Creature> PlayerCreatures { get; }
    public List<Creature> EnemyCreatures { get; }
    public IEnumerator Apply() { throw new System.NotImplementedException(); }
    protected AIBehaviorTree() { }
}
