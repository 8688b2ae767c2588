// Stands in for NGUI's UITweener, the base of TweenAlpha and TweenScale: after delay it moves its value
// from the start to the end over duration seconds (linearly), one step each Update, then disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration;
    public float delay;
    private float _elapsed;

    protected static T Begin<T>(GameObject go, float duration, float delay) where T : UITweener
    {
        T tween = go.GetComponent<T>();
        if (tween == null) tween = go.AddComponent<T>();
        tween.duration = duration;
        tween.delay = delay;
        tween._elapsed = 0f;
        tween.enabled = true;
        return tween;
    }

    public void Update()
    {
        _elapsed += Time.deltaTime;
        if (_elapsed < delay) return;
        float t = duration > 0f ? System.Math.Min(1f, (_elapsed - delay) / duration) : 1f;
        Apply(t);
        if (t >= 1f) enabled = false;
    }

    /// <summary>Sets the value at t (0 = start, 1 = end).</summary>
    protected abstract void Apply(float t);
}
