using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Fabric
{
    public class EventManager : UnityEngine.MonoBehaviour
    {
        public static Fabric.EventManager Instance { get; }
        public bool PostEvent(string eventName) { throw new System.NotImplementedException(); }
    }
}
