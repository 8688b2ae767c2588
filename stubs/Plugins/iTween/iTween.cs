// Stands in for iTween: MoveTo and the Punch* calls add an iTween component that moves the object over the
// given time, one step each Update. Easing is linear whatever the EaseType; a punch swings out by amount
// and back, decaying, and ends where it started. A new tween of the same kind replaces a running one.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    private enum Kind { Move, PunchPosition, PunchRotation, PunchScale }

    private class Tween
    {
        public Vector3 From, To;
        public Quaternion FromRotation;
        public bool IsLocal;
        public float Time, Elapsed;
    }

    private readonly Dictionary<Kind, Tween> _tweens = new Dictionary<Kind, Tween>();

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>Reads "position" (Vector3), "time" (seconds, default 1) and "isLocal" (bool).</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        bool local = args.ContainsKey("isLocal") && (bool)args["isLocal"];
        var t = Start(target, Kind.Move, args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f);
        t.IsLocal = local;
        t.From = local ? target.transform.localPosition : target.transform.position;
        t.To = (Vector3)args["position"];
    }

    public static void PunchPosition(GameObject target, Vector3 amount, float time) { Punch(target, Kind.PunchPosition, amount, time); }
    public static void PunchRotation(GameObject target, Vector3 amount, float time) { Punch(target, Kind.PunchRotation, amount, time); }
    public static void PunchScale(GameObject target, Vector3 amount, float time) { Punch(target, Kind.PunchScale, amount, time); }

    private static void Punch(GameObject target, Kind kind, Vector3 amount, float time)
    {
        var running = target.GetComponent<iTween>();
        Tween old = null;
        if (running != null) running._tweens.TryGetValue(kind, out old);
        var t = Start(target, kind, time);
        var tr = target.transform;
        t.From = old != null ? old.From : kind == Kind.PunchScale ? tr.localScale : tr.localPosition;
        t.FromRotation = old != null ? old.FromRotation : tr.localRotation;
        t.To = amount;
    }

    private static Tween Start(GameObject target, Kind kind, float time)
    {
        var component = target.GetComponent<iTween>();
        if (component == null) component = target.AddComponent<iTween>();
        var tween = new Tween { Time = time };
        component._tweens[kind] = tween;
        return tween;
    }

    public void Update()
    {
        foreach (var pair in new List<KeyValuePair<Kind, Tween>>(_tweens))
        {
            var t = pair.Value;
            t.Elapsed += Time.deltaTime;
            float p = t.Time > 0f ? System.Math.Min(1f, t.Elapsed / t.Time) : 1f;
            // a punch: out and back twice, shrinking, 0 at both ends
            float swing = (float)(System.Math.Sin(p * System.Math.PI * 2) * (1 - p));
            switch (pair.Key)
            {
            case Kind.Move:
                var position = t.From + (t.To - t.From) * p;
                if (t.IsLocal) transform.localPosition = position; else transform.position = position;
                break;
            case Kind.PunchPosition:
                transform.localPosition = t.From + t.To * swing;
                break;
            case Kind.PunchScale:
                transform.localScale = t.From + t.To * swing;
                break;
            case Kind.PunchRotation:
                transform.localRotation = p >= 1f ? t.FromRotation
                    : Quaternion.Lerp(t.FromRotation, Quaternion.Euler(t.To.x, t.To.y, t.To.z), System.Math.Abs(swing));
                break;
            }
            if (p >= 1f) _tweens.Remove(pair.Key);
        }
    }
}
