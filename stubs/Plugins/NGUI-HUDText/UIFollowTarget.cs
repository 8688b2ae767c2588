using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIFollowTarget : UnityEngine.MonoBehaviour
{
    public Transform target;
    public Camera gameCamera;
    public Camera uiCamera;
}
