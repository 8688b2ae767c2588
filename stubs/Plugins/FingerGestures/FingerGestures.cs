// Stands in for the FingerGestures input library: Touches is the list of fingers on the screen, which the
// host (or a test) sets with SetTouches; there is no touch screen here.
using System.Collections.Generic;
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
    private static readonly FingerList _touches = new FingerList();

    public static IFingerList Touches { get { return _touches; } }

    /// <summary>Host side: the screen positions of the fingers now down (none: no touch).</summary>
    public static void SetTouches(params Vector2[] positions)
    {
        _touches.Fingers.Clear();
        foreach (var p in positions) _touches.Fingers.Add(new Finger { Position = p });
    }

    public class Finger
    {
        public Vector2 Position { get; internal set; }
    }

    public interface IFingerList
    {
        FingerGestures.Finger this[int index] { get; }
        int Count { get; }
    }

    private class FingerList : IFingerList
    {
        public readonly List<Finger> Fingers = new List<Finger>();
        public Finger this[int index] { get { return Fingers[index]; } }
        public int Count { get { return Fingers.Count; } }
    }
}
