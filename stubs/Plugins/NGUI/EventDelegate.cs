// Stands in for NGUI's EventDelegate: a callback kept in the lists that buttons, toggles and inputs run.
// A prefab names its callback by target and methodName (a method without parameters, whatever its access).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;
    private readonly Callback _call;

    public EventDelegate() { }

    public EventDelegate(Callback call) { _call = call; }

    public void Execute()
    {
        if (_call != null) _call();
        else if (target != null) target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, null);
    }

    /// <summary>Adds the callback unless the list holds it already.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        var found = list.Find(d => d._call == callback);
        if (found != null) return found;
        var added = new EventDelegate(callback);
        list.Add(added);
        return added;
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        return list.RemoveAll(d => d._call == callback) > 0;
    }

    /// <summary>Runs every delegate of the list (a copy, so a callback may change the list).</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (var d in list.ToArray()) d.Execute();
    }
}
