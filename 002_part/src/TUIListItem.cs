using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class TUIListItem : UnityEngine.MonoBehaviour
{
    protected virtual void OnDataChanged(object data) { throw new System.NotImplementedException(); }
}
