// Stand-in for the GoKit tween library: the runner. A MonoBehaviour made on first use, on a
// GameObject kept across scene loads; each frame its Update advances every running tween by
// Time.deltaTime.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Go : MonoBehaviour
{
    static Go instance;
    readonly List<AbstractGoTween> tweens = new List<AbstractGoTween>();

    static Go Instance
    {
        get
        {
            if (instance == null)
            {
                var host = new GameObject("GoKit");
                DontDestroyOnLoad(host);
                instance = host.AddComponent<Go>();
            }
            return instance;
        }
    }

    /// <summary>Hands the tween to the runner, which starts it and advances it each frame.</summary>
    public static void addTween(AbstractGoTween tween)
    {
        if (tween == null || tween.parent != null) return;
        if (tween.state == GoTweenState.Destroyed || tween.state == GoTweenState.Complete) return;
        var list = Instance.tweens;
        if (list.Contains(tween)) return;
        list.Add(tween);
        tween.play();
    }

    /// <summary>A tween of the target over duration seconds, added at once.</summary>
    public static GoTween to(object target, float duration, GoTweenConfig config)
    {
        var tween = new GoTween(target, duration, config);
        addTween(tween);
        return tween;
    }

    /// <summary>The live tweens carrying the id, those held in flows and chains included.</summary>
    public static List<AbstractGoTween> tweensWithId(int id)
    {
        var found = new List<AbstractGoTween>();
        if (instance == null) return found;
        foreach (var tween in instance.tweens.ToArray())
        {
            if (tween.state == GoTweenState.Destroyed) continue;
            if (tween.id == id) found.Add(tween);
            tween.CollectChildrenWithId(id, found);
        }
        return found;
    }

    /// <summary>Drops the tween from the runner (destroyed, completed, or taken into a flow or chain).</summary>
    internal static void Forget(AbstractGoTween tween)
    {
        if (instance != null) instance.tweens.Remove(tween);
    }

    void Update()
    {
        float deltaTime = Time.deltaTime;
        foreach (var tween in tweens.ToArray())
        {
            if (tween.state == GoTweenState.Destroyed || tween.parent != null) { tweens.Remove(tween); continue; }
            if (tween.TargetGone) { tween.destroy(); continue; }
            if (tween.state != GoTweenState.Running) continue;
            try
            {
                tween.update(deltaTime);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
