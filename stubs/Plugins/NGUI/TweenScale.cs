// Stands in for NGUI's TweenScale: scales its object's transform to the given local scale.
using UnityEngine;

public class TweenScale : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        var tween = Begin<TweenScale>(go, duration, 0f);
        tween.from = go.transform.localScale;
        tween.to = scale;
        if (duration <= 0f) tween.Apply(1f);
        return tween;
    }

    protected override void Apply(float t) { transform.localScale = from + (to - from) * t; }
}
