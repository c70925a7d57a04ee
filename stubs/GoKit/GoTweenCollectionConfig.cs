// Stand-in for the GoKit tween library: the settings a GoTweenFlow or GoTweenChain is built from.
using System;

public class GoTweenCollectionConfig
{
    public int id;
    internal int iterations = 1;
    internal GoLoopType loopType = GoLoopType.RestartFromBeginning;

    internal Action<AbstractGoTween> beginHandler, updateHandler, completeHandler, iterationEndHandler;

    public GoTweenCollectionConfig setId(int id) { this.id = id; return this; }
    public GoTweenCollectionConfig setIterations(int iterations, GoLoopType loopType = GoLoopType.RestartFromBeginning) { this.iterations = iterations; this.loopType = loopType; return this; }
    public GoTweenCollectionConfig onBegin(Action<AbstractGoTween> handler) { beginHandler = handler; return this; }
    public GoTweenCollectionConfig onUpdate(Action<AbstractGoTween> handler) { updateHandler = handler; return this; }
    public GoTweenCollectionConfig onComplete(Action<AbstractGoTween> handler) { completeHandler = handler; return this; }
    public GoTweenCollectionConfig onIterationEnd(Action<AbstractGoTween> handler) { iterationEndHandler = handler; return this; }
}
