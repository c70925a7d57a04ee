// Stand-in for the GoKit tween library: properties a GoTween drives on its target.
using System;
using System.Reflection;
using UnityEngine;

/// <summary>A value a GoTween moves on its target; the start is read when the tween begins.</summary>
public abstract class AbstractTweenProperty
{
    /// <summary>Reads what the property starts from on this target.</summary>
    internal abstract object Capture(object target);
    /// <summary>Writes the value at eased progress (0 at start, 1 at end).</summary>
    internal abstract void Apply(object target, object start, float easedProgress);
}

/// <summary>Tweens a transform's localScale to the end value.</summary>
public class ScaleTweenProperty : AbstractTweenProperty
{
    readonly Vector3 endValue;

    public ScaleTweenProperty(Vector3 endValue) { this.endValue = endValue; }

    static Transform TransformOf(object target) { return target as Transform ?? (target as Component)?.transform ?? (target as GameObject)?.transform; }

    internal override object Capture(object target) { return TransformOf(target).localScale; }

    internal override void Apply(object target, object start, float p)
    {
        var from = (Vector3)start;
        TransformOf(target).localScale = from + (endValue - from) * p;
    }
}

/// <summary>Tweens a Vector2 property or field of the target, found by name.</summary>
internal sealed class Vector2TweenProperty : AbstractTweenProperty
{
    readonly string name;
    readonly Vector2 endValue;

    internal Vector2TweenProperty(string name, Vector2 endValue) { this.name = name; this.endValue = endValue; }

    internal override object Capture(object target)
    {
        var t = target.GetType();
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        var prop = t.GetProperty(name, flags);
        if (prop != null) return prop.GetValue(target);
        var field = t.GetField(name, flags);
        if (field != null) return field.GetValue(target);
        throw new MissingMemberException(t.FullName, name);
    }

    internal override void Apply(object target, object start, float p)
    {
        var from = (Vector2)start;
        object value = from + (endValue - from) * p;
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        var prop = target.GetType().GetProperty(name, flags);
        if (prop != null) prop.SetValue(target, value);
        else target.GetType().GetField(name, flags).SetValue(target, value);
    }
}

/// <summary>Shakes a transform's position around where it was when the tween began; the shake fades
/// out as the eased progress goes to 1, where the transform is back at its place.</summary>
internal sealed class ShakeTweenProperty : AbstractTweenProperty
{
    static readonly System.Random random = new System.Random(12345);

    readonly Vector3 magnitude;
    readonly int frameMod;
    readonly bool useLocal;
    int frame;
    Vector3 offset;

    internal ShakeTweenProperty(Vector3 magnitude, GoShakeType shakeType, int frameMod, bool useLocal)
    {
        this.magnitude = magnitude;
        this.frameMod = Math.Max(1, frameMod);
        this.useLocal = useLocal;
    }

    static Transform TransformOf(object target) { return target as Transform ?? (target as Component)?.transform ?? (target as GameObject)?.transform; }

    internal override object Capture(object target)
    {
        var tr = TransformOf(target);
        return useLocal ? tr.localPosition : tr.position;
    }

    internal override void Apply(object target, object start, float p)
    {
        var origin = (Vector3)start;
        if (p >= 1f) offset = Vector3.zero;
        else if (frame++ % frameMod == 0)
        {
            var strength = 1f - p;
            offset = new Vector3(Rand() * magnitude.x, Rand() * magnitude.y, Rand() * magnitude.z) * strength;
        }
        var tr = TransformOf(target);
        if (useLocal) tr.localPosition = origin + offset;
        else tr.position = origin + offset;
    }

    static float Rand() { return (float)(random.NextDouble() * 2.0 - 1.0); }
}
