// Stand-in for the GoKit tween library: the timeline GoTweenFlow and GoTweenChain share. Each held
// tween starts at its own time; the holder's position inside an iteration sets each one's clock.
using System;
using System.Collections.Generic;

internal sealed class GoTimeline
{
    struct Entry { internal float start; internal AbstractGoTween tween; }

    readonly AbstractGoTween owner;
    readonly List<Entry> entries = new List<Entry>();
    float lastPosition;

    internal GoTimeline(AbstractGoTween owner) { this.owner = owner; }

    /// <summary>The end of the last held tween.</summary>
    internal float End { get; private set; }

    /// <summary>Takes the tween in at the start time; it no longer runs on its own in Go.</summary>
    internal void Add(float start, AbstractGoTween tween)
    {
        if (tween == null) return;
        Go.Forget(tween);
        tween.parent = owner;
        int at = entries.Count;
        while (at > 0 && entries[at - 1].start > start) at--;
        entries.Insert(at, new Entry { start = start, tween = tween });
        End = Math.Max(End, start + tween.Length);
    }

    internal void CollectWithId(int id, List<AbstractGoTween> into)
    {
        foreach (var e in entries)
        {
            if (e.tween.state == GoTweenState.Destroyed) continue;
            if (e.tween.id == id) into.Add(e.tween);
            e.tween.CollectChildrenWithId(id, into);
        }
    }

    /// <summary>Sets each held tween's clock from the position, in start order (reverse order when
    /// the position moves back, as in the backward pass of a ping-pong).</summary>
    internal void Drive(float position)
    {
        int v = owner.Version;
        bool forward = position >= lastPosition;
        lastPosition = position;
        var snapshot = entries.ToArray();
        int n = snapshot.Length;
        for (int k = 0; k < n; k++)
        {
            var e = snapshot[forward ? k : n - 1 - k];
            var tw = e.tween;
            if (tw.state == GoTweenState.Destroyed) continue;
            if (forward && tw.CompleteFired) continue;
            if (tw.TargetGone) { tw.destroy(); continue; }
            float local = position - e.start;
            if (local < 0f && !tw.Began) continue;
            if (local < 0f) local = 0f;
            if (tw.iterations >= 0 && local > tw.Length) local = tw.Length;
            if (!forward && local == tw.Clock) continue;
            tw.SetTime(local, false);
            if (owner.Version != v || owner.state == GoTweenState.Destroyed) return;
        }
    }

    /// <summary>Puts every held tween back before its start, for a new pass.</summary>
    internal void Reset()
    {
        lastPosition = 0f;
        foreach (var e in entries) if (e.tween.state != GoTweenState.Destroyed) e.tween.ResetClock();
    }

    internal void DestroyAll()
    {
        foreach (var e in entries) e.tween.destroy();
    }
}
