// Stand-in for the LeanTween tweening library: tweens of local position, scale and UI alpha,
// advanced by the engine stand-in's frame step (UnityEngine.PlayerLoop.Step). When a tween ends
// its target value is set and its completion action is called.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType
{
    linear,
    easeInCubic,
    easeOutCubic
}

/// <summary>One running tween; the setters return it so calls can be chained.</summary>
public class LTDescr
{
    internal readonly GameObject target;
    internal readonly float time;
    internal readonly double createdAt;
    internal float delay;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal Action onComplete;

    // Reads the start value when the tween starts (after its delay) and returns the setter for a
    // ratio from 0 to 1.
    readonly Func<GameObject, Action<float>> begin;
    Action<float> apply;

    internal LTDescr(GameObject target, float time, Func<GameObject, Action<float>> begin)
    {
        this.target = target;
        this.time = time;
        this.begin = begin;
        createdAt = Time.timeAsDouble;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    /// <summary>Moves the tween to the current clock; true when it has ended.</summary>
    internal bool Advance()
    {
        if (target == null)
            return true; // target destroyed: the tween is dropped
        double elapsed = Time.timeAsDouble - createdAt - delay;
        if (elapsed < 0)
            return false;
        if (apply == null)
            apply = begin(target);
        float ratio = time <= 0f ? 1f : (float)Math.Min(1.0, elapsed / time);
        apply(Ease(ratio));
        return ratio >= 1f;
    }

    float Ease(float t)
    {
        switch (ease)
        {
            case LeanTweenType.easeInCubic:
                return t * t * t;
            case LeanTweenType.easeOutCubic:
                float u = t - 1f;
                return u * u * u + 1f;
            default:
                return t;
        }
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    /// <summary>Fades the colour alpha of the Image components of the object and its children.</summary>
    public static LTDescr alpha(GameObject gameObject, float to, float time)
    {
        return Add(new LTDescr(gameObject, time, go =>
        {
            Image[] images = go.GetComponentsInChildren<Image>(true);
            float[] from = Array.ConvertAll(images, i => i.color.a);
            return r =>
            {
                for (int i = 0; i < images.Length; i++)
                    images[i].color.a = r >= 1f ? to : from[i] + (to - from[i]) * r;
            };
        }));
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(gameObject, time, go =>
        {
            Vector3 from = go.transform.localPosition;
            return r => go.transform.localPosition = Vector3.LerpUnclamped(from, to, r);
        }));
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        return Add(new LTDescr(gameObject, time, go =>
        {
            float from = go.transform.localPosition.y;
            return r =>
            {
                Vector3 p = go.transform.localPosition;
                p.y = r >= 1f ? to : from + (to - from) * r;
                go.transform.localPosition = p;
            };
        }));
    }

    /// <summary>Swells the scale by the given amount and back: it ends at the scale it started from.</summary>
    public static LTDescr punchScale(GameObject gameObject, float scaleBy, float time)
    {
        return Add(new LTDescr(gameObject, time, go =>
        {
            Vector3 from = go.transform.localScale;
            return r => go.transform.localScale = r >= 1f ? from : from * (1f + scaleBy * (float)Math.Sin(Math.PI * r));
        }));
    }

    static LTDescr Add(LTDescr tween)
    {
        tweens.Add(tween);
        return tween;
    }

    /// <summary>Called by the frame step: advances every tween, ends the finished ones and calls their completion.</summary>
    internal static void Advance()
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (!tween.Advance())
                continue;
            tweens.Remove(tween);
            if (tween.onComplete != null && tween.target != null)
                tween.onComplete();
        }
    }
}
