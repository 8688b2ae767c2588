// Stands in for NGUI's TweenAlpha: fades the UIRect on its object, or else its renderer's material colour.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from;
    public float to;

    public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay = 0)
    {
        var tween = Begin<TweenAlpha>(go, duration, delay);
        tween.from = tween.value;
        tween.to = alpha;
        // NGUI jumps to alpha at once whenever duration is 0 or less, even with a delay; this stub
        // then waits out the delay.
        if (duration <= 0f && delay <= 0f) tween.Apply(1f);
        return tween;
    }

    private float value
    {
        get
        {
            var rect = GetComponent<UIRect>();
            if (rect != null) return rect.alpha;
            return renderer != null ? renderer.material.color.a : 1f;
        }
        set
        {
            var rect = GetComponent<UIRect>();
            if (rect != null) { rect.alpha = value; return; }
            if (renderer == null) return;
            var c = renderer.material.color;
            c.a = value;
            renderer.material.color = c;
        }
    }

    protected override void Apply(float t) { value = from + (to - from) * t; }
}
