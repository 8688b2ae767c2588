using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UITable : UnityEngine.MonoBehaviour
{
    public void Reposition() { throw new System.NotImplementedException(); }
}
