// Stand-in for the GoKit tween library: the settings a GoTween is built from.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoTweenConfig
{
    public int id;
    /// <summary>Number of iterations; negative repeats forever.</summary>
    public int iterations = 1;
    internal float delay;
    internal GoLoopType loopType = GoLoopType.RestartFromBeginning;
    internal GoEaseType easeType = GoEaseType.Linear;

    internal readonly List<AbstractTweenProperty> properties = new List<AbstractTweenProperty>();
    internal Action<AbstractGoTween> beginHandler, updateHandler, completeHandler;

    public GoTweenConfig setId(int id) { this.id = id; return this; }
    public GoTweenConfig setDelay(float seconds) { delay = seconds; return this; }
    public GoTweenConfig setIterations(int iterations, GoLoopType loopType = GoLoopType.RestartFromBeginning) { this.iterations = iterations; this.loopType = loopType; return this; }
    public GoTweenConfig setEaseType(GoEaseType easeType) { this.easeType = easeType; return this; }
    public GoTweenConfig onBegin(Action<AbstractGoTween> handler) { beginHandler = handler; return this; }
    public GoTweenConfig onUpdate(Action<AbstractGoTween> handler) { updateHandler = handler; return this; }
    public GoTweenConfig onComplete(Action<AbstractGoTween> handler) { completeHandler = handler; return this; }

    public GoTweenConfig addTweenProperty(AbstractTweenProperty property) { properties.Add(property); return this; }

    /// <summary>Tweens the named Vector2 property (or field) of the target to the end value.</summary>
    public GoTweenConfig vector2Prop(string propertyName, Vector2 endValue) { return addTweenProperty(new Vector2TweenProperty(propertyName, endValue)); }

    /// <summary>Shakes the target transform by up to the magnitude, fading out by the ease, changing every frameMod frames.</summary>
    public GoTweenConfig shake(Vector3 shakeMagnitude, GoShakeType shakeType, int frameMod, bool useLocalProperties)
    {
        return addTweenProperty(new ShakeTweenProperty(shakeMagnitude, shakeType, frameMod, useLocalProperties));
    }
}
