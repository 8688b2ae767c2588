using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUIVideoPlayer : UnityEngine.MonoBehaviour
{
    public event Action PlayEnded;
    public IEnumerator Play(Video video) { throw new System.NotImplementedException(); }
}
