using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public EventDelegate(Callback call) { throw new System.NotImplementedException(); }
    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { throw new System.NotImplementedException(); }
    public static bool Remove(List<EventDelegate> list, Callback callback) { throw new System.NotImplementedException(); }
    protected EventDelegate() { }
    public delegate void Callback();
}
