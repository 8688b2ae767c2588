using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AIAttackAction : AIAction
{
    public AIAttackAction(GameUnit target) { throw new System.NotImplementedException(); }
    public void AddCreature(Creature creature, TileNode fromNode) { throw new System.NotImplementedException(); }
    protected AIAttackAction() { }
}
