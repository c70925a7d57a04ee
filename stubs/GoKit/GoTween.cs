// Stand-in for the GoKit tween library: one tween on one target, for a duration, with an ease.
using System;
using System.Collections.Generic;

public class GoTween : AbstractGoTween
{
    internal readonly object target;

    readonly Func<float, float, float, float, float> ease;
    readonly List<AbstractTweenProperty> properties;
    object[] starts;

    /// <summary>A tween of the target over duration seconds, set up by the config; an onComplete given
    /// here wins over the config's. It runs once played or added to Go.</summary>
    public GoTween(object target, float duration, GoTweenConfig config, Action<AbstractGoTween> onComplete = null)
    {
        config = config ?? new GoTweenConfig();
        this.target = target;
        this.duration = Math.Max(0f, duration);
        id = config.id;
        delay = Math.Max(0f, config.delay);
        iterations = config.iterations;
        loopType = config.loopType;
        ease = GoTweenUtils.easeFunctionForType(config.easeType);
        properties = new List<AbstractTweenProperty>(config.properties);
        onBeginHandler = config.beginHandler;
        onUpdateHandler = config.updateHandler;
        onCompleteHandler = onComplete ?? config.completeHandler;
    }

    internal override bool TargetGone
    {
        get { return target is UnityEngine.Object unityObject && unityObject == null; }
    }

    protected override void OnBegan()
    {
        if (starts != null || properties.Count == 0) return;
        starts = new object[properties.Count];
        for (int i = 0; i < properties.Count; i++) starts[i] = properties[i].Capture(target);
    }

    protected override void ApplyPosition(float position)
    {
        if (starts == null) return;
        float progress = ease(position, 0f, 1f, duration);
        for (int i = 0; i < properties.Count; i++) properties[i].Apply(target, starts[i], progress);
    }
}
