// Stand-in for the GoKit tween library: a timeline of tweens, each inserted at its own start time.
using System;
using System.Collections.Generic;

public class GoTweenFlow : AbstractGoTween
{
    readonly GoTimeline timeline;

    public GoTweenFlow(GoTweenCollectionConfig config = null)
    {
        timeline = new GoTimeline(this);
        InitFrom(config);
    }

    /// <summary>Plays the tween starting at the time (seconds from the flow's start).</summary>
    public GoTweenFlow insert(float startTime, AbstractGoTween tween)
    {
        timeline.Add(Math.Max(0f, startTime), tween);
        duration = Math.Max(duration, timeline.End);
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
