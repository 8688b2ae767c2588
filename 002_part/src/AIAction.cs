using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class AIAction
{
    protected AIAction(AIActionType type) { throw new System.NotImplementedException(); }
    public int Cost { get; set; }
    public int Weight { get; set; }
    public virtual bool IsValid() { throw new System.NotImplementedException(); }
    public virtual IEnumerator Apply() { throw new System.NotImplementedException(); }
    protected AIAction() { }
}
