// Stand-in for the GoKit tween library: what every tween, flow and chain shares.
// Time model: a tween's own clock runs from 0 through its delay, then through `iterations` passes of
// `duration` seconds each. Go advances running top-level tweens by Time.deltaTime each frame; a flow
// or chain sets the clocks of the tweens it holds from its own position.
using System;
using System.Collections.Generic;

public abstract class AbstractGoTween
{
    public int id;
    /// <summary>When true (the default), Go drops the tween once it completes.</summary>
    public bool autoRemoveOnComplete = true;

    public GoTweenState state { get; protected set; } = GoTweenState.Paused;
    /// <summary>Length of one iteration, in seconds.</summary>
    public float duration { get; protected set; }
    /// <summary>All iterations (without the delay); infinite when the tween repeats forever.</summary>
    public float totalDuration { get { return iterations < 0 ? float.PositiveInfinity : duration * iterations; } }
    /// <summary>Seconds run since the tween began (after its delay), over all iterations.</summary>
    public float totalElapsedTime { get; private set; }
    public int completedIterations { get; private set; }

    /// <summary>Number of iterations; negative repeats forever.</summary>
    internal int iterations = 1;
    internal float delay;
    internal GoLoopType loopType;
    internal AbstractGoTween parent;

    protected Action<AbstractGoTween> onBeginHandler, onUpdateHandler, onCompleteHandler, onIterationEndHandler;

    float time;          // clock including the delay
    bool began, completeFired;
    int iterationIndex;  // the iteration the last position lay in
    int version;         // bumped by every jump, so a jump made from a callback ends the outer one

    /// <summary>Delay plus every iteration (one iteration when repeating forever): the room it takes in a flow or chain.</summary>
    internal float Length { get { return delay + duration * Math.Max(1, iterations); } }
    internal float Clock { get { return time; } }
    internal bool Began { get { return began; } }
    internal bool CompleteFired { get { return completeFired; } }
    internal int Version { get { return version; } }

    public void setOnBeginHandler(Action<AbstractGoTween> handler) { onBeginHandler = handler; }
    public void setOnCompleteHandler(Action<AbstractGoTween> handler) { onCompleteHandler = handler; }

    /// <summary>Runs the tween: a top-level tween is handed to Go, which advances it each frame.</summary>
    public void play()
    {
        if (state == GoTweenState.Destroyed || state == GoTweenState.Complete) return;
        state = GoTweenState.Running;
        if (parent == null) Go.addTween(this);
    }

    public void pause()
    {
        if (state == GoTweenState.Running) state = GoTweenState.Paused;
    }

    /// <summary>Stops the tween for good; Go and any flow or chain holding it drop it.</summary>
    public virtual void destroy()
    {
        if (state == GoTweenState.Destroyed) return;
        state = GoTweenState.Destroyed;
        version++;
        Go.Forget(this);
    }

    /// <summary>Jumps to the end: the final values are written and onComplete fires. A tween that
    /// repeats forever ends at the end of its current iteration.</summary>
    public void complete()
    {
        if (state == GoTweenState.Destroyed || state == GoTweenState.Complete) return;
        if (iterations >= 0) SetTime(delay + totalDuration, true);
        else SetTime(delay + (completedIterations + 1) * duration, true);
    }

    /// <summary>Advances the clock of a running tween by deltaTime seconds; 0 writes the current values
    /// (and fires onBegin on a tween that has not begun).</summary>
    public void update(float deltaTime)
    {
        if (state != GoTweenState.Running) return;
        SetTime(time + deltaTime, false);
    }

    /// <summary>Moves the clock to the time (counted after the delay when skipDelay) and runs.</summary>
    public void goToAndPlay(float time, bool skipDelay = true)
    {
        if (state == GoTweenState.Destroyed) return;
        var target = skipDelay ? delay + time : time;
        if (target < this.time || state == GoTweenState.Complete) ResetClock();
        state = GoTweenState.Running;
        if (parent == null) Go.addTween(this);
        SetTime(target, false);
    }

    /// <summary>Back to before the start, without callbacks (a restart of a holding flow or chain).</summary>
    internal virtual void ResetClock()
    {
        version++;
        time = 0f;
        totalElapsedTime = 0f;
        completedIterations = 0;
        iterationIndex = 0;
        began = false;
        completeFired = false;
        if (state == GoTweenState.Complete) state = GoTweenState.Running;
    }

    /// <summary>Writes the values of a position inside one iteration (0..duration).</summary>
    protected abstract void ApplyPosition(float position);

    /// <summary>Called when the tween begins, after onBegin.</summary>
    protected virtual void OnBegan() { }

    /// <summary>Called when a new forward pass of a collection starts.</summary>
    protected virtual void OnIterationRestart() { }

    /// <summary>Adds the held tweens (at any depth) that carry the id.</summary>
    internal virtual void CollectChildrenWithId(int id, List<AbstractGoTween> into) { }

    /// <summary>Takes a flow's or chain's settings.</summary>
    internal void InitFrom(GoTweenCollectionConfig config)
    {
        config = config ?? new GoTweenCollectionConfig();
        id = config.id;
        iterations = config.iterations;
        loopType = config.loopType;
        onBeginHandler = config.beginHandler;
        onUpdateHandler = config.updateHandler;
        onCompleteHandler = config.completeHandler;
        onIterationEndHandler = config.iterationEndHandler;
    }

    /// <summary>True once the tween's target was destroyed.</summary>
    internal virtual bool TargetGone { get { return false; } }

    float IterationEndPosition(int index) { return loopType == GoLoopType.PingPong && index % 2 == 1 ? 0f : duration; }

    bool Aborted(int v) { return version != v || state == GoTweenState.Destroyed; }

    /// <summary>Sets the clock and runs everything on the way: onBegin, iteration ends, the values,
    /// onUpdate, and at the end onComplete. `final` ends a tween that repeats forever at this time.</summary>
    internal void SetTime(float t, bool final)
    {
        if (state == GoTweenState.Destroyed) return;
        int v = ++version;
        bool finite = iterations >= 0;
        if (t < 0f) t = 0f;
        if (finite && t > delay + totalDuration) t = delay + totalDuration;
        time = t;
        float run = t - delay;
        if (run < 0f && !final) return;
        if (run < 0f) run = 0f;
        if (state != GoTweenState.Complete) state = GoTweenState.Running;

        if (!began)
        {
            began = true;
            onBeginHandler?.Invoke(this);
            if (Aborted(v)) return;
            OnBegan();
            if (Aborted(v)) return;
        }

        // Compared on the clock, not on run: t - delay can fall a float step short of the duration.
        bool atEnd = final || (finite && t >= delay + totalDuration);
        if (atEnd && finite) run = totalDuration;
        int lastIndex;
        if (duration <= 0f) lastIndex = finite ? Math.Max(0, iterations - 1) : iterationIndex;
        else if (atEnd) lastIndex = finite ? Math.Max(0, iterations - 1) : Math.Max(0, (int)Math.Ceiling(run / duration) - 1);
        else lastIndex = (int)(run / duration);

        // Every iteration passed on the way ends at its end value.
        for (int i = iterationIndex; i < lastIndex; i++)
        {
            ApplyPosition(IterationEndPosition(i));
            if (Aborted(v)) return;
            completedIterations = i + 1;
            totalElapsedTime = (i + 1) * duration;
            onIterationEndHandler?.Invoke(this);
            if (Aborted(v)) return;
            iterationIndex = i + 1;
            if (loopType != GoLoopType.PingPong || (i + 1) % 2 == 0) OnIterationRestart();
            if (Aborted(v)) return;
        }
        iterationIndex = lastIndex;

        totalElapsedTime = finite ? Math.Min(run, totalDuration) : run;
        float local = atEnd ? duration : Math.Max(0f, run - lastIndex * duration);
        if (local > duration) local = duration;
        bool reversed = loopType == GoLoopType.PingPong && lastIndex % 2 == 1;
        completedIterations = atEnd ? lastIndex + 1 : lastIndex;
        ApplyPosition(reversed ? duration - local : local);
        if (Aborted(v)) return;
        onUpdateHandler?.Invoke(this);
        if (Aborted(v)) return;

        if (atEnd && !completeFired)
        {
            completeFired = true;
            state = GoTweenState.Complete;
            onIterationEndHandler?.Invoke(this);
            if (Aborted(v)) return;
            onCompleteHandler?.Invoke(this);
            if (state == GoTweenState.Complete && parent == null && autoRemoveOnComplete) Go.Forget(this);
        }
    }
}
