// Stand-in for the GoKit tween library: tweens played one after another.
using System;
using System.Collections.Generic;

public class GoTweenChain : AbstractGoTween
{
    readonly GoTimeline timeline;

    public GoTweenChain(GoTweenCollectionConfig config = null)
    {
        timeline = new GoTimeline(this);
        InitFrom(config);
    }

    /// <summary>Plays the tween after everything appended so far.</summary>
    public GoTweenChain append(AbstractGoTween tween)
    {
        if (tween == null) return this;
        timeline.Add(duration, tween);
        duration += tween.Length;
        return this;
    }

    /// <summary>Waits this many seconds after everything appended so far.</summary>
    public GoTweenChain appendDelay(float seconds)
    {
        duration += Math.Max(0f, seconds);
        return this;
    }

    protected override void ApplyPosition(float position) { timeline.Drive(position); }
    protected override void OnIterationRestart() { timeline.Reset(); }
    internal override void ResetClock() { base.ResetClock(); timeline.Reset(); }
    internal override void CollectChildrenWithId(int id, List<AbstractGoTween> into) { timeline.CollectWithId(id, into); }

    public override void destroy()
    {
        if (state == GoTweenState.Destroyed) return;
        base.destroy();
        timeline.DestroyAll();
    }
}
