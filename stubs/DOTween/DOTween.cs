// Stand-in for DOTween (DG.Tweening): tweens, sequences, delayed calls, eases and loops, advanced only by DOTween.ManualUpdate.
using System;
using System.Collections.Generic;
using V4 = System.Numerics.Vector4;

namespace DG.Tweening;

public delegate void TweenCallback();
public enum Ease { Linear, OutQuad }

public abstract class Tween
{
    internal object target, id;
    internal float dur, pos;
    internal int loops = 1, cur;
    internal Ease ease = Ease.OutQuad;
    internal bool indep, started, completed, active = true;
    internal TweenCallback onStep, onComplete;

    internal abstract void Startup();
    internal abstract void Apply(float e);

    // Renders the tween at time t, firing its callbacks.
    internal void Goto(float t)
    {
        if (!started) { started = true; Startup(); }
        float full = dur <= 0 ? 0 : loops < 0 ? float.PositiveInfinity : dur * loops;
        bool done = t >= full, was = completed;
        t = done ? full : Math.Max(t, 0);
        int loop = dur <= 0 ? Math.Max(loops, 1) - 1 : Math.Min((int)(t / dur), done ? loops - 1 : int.MaxValue);
        if (loop > cur) { Render(1); onStep?.Invoke(); }
        cur = loop;
        Render(dur <= 0 ? 1 : (t - loop * dur) / dur);
        completed = done;
        if (done && !was) { onStep?.Invoke(); onComplete?.Invoke(); }
    }

    void Render(float p) => Apply(ease == Ease.Linear ? p : 1 - (1 - p) * (1 - p));

    public void Kill(bool complete = false)
    {
        if (complete) Complete();
        if (!active) return;
        active = false;
        DOTween.tweens.Remove(this);
    }

    // Jumps to the end (no effect on infinite loops), then killed.
    public void Complete()
    {
        if (!active || completed || loops < 0) return;
        Goto(float.MaxValue);
        Kill();
    }
}

public class Tweener : Tween
{
    internal Func<V4> get;
    internal Action<V4> set;
    internal V4 start, end, change;
    internal bool angles;
    internal Func<float, V4> path; // offsets from start (shake)

    internal override void Startup()
    {
        if (set == null) return;
        start = get();
        change = end - start;
        if (angles) change = new V4(Wrap(change.X), Wrap(change.Y), Wrap(change.Z), 0);
    }

    static float Wrap(float a) { a %= 360; return a > 180 ? a - 360 : a < -180 ? a + 360 : a; }

    internal override void Apply(float e)
    {
        if (set != null) set(path != null ? start + path(e) : start + change * e);
    }
}

public class Sequence : Tween
{
    readonly List<(float at, Tween t)> items = new List<(float, Tween)>();

    internal Sequence() { ease = Ease.Linear; }
    internal override void Startup() { }

    internal override void Apply(float e)
    {
        float s = e * dur;
        // Tweens not reached yet go back to their start, latest first, so earlier ones win on a shared target.
        for (int i = items.Count - 1; i >= 0; i--)
            if (items[i].t.started && s < items[i].at) items[i].t.Goto(0);
        foreach (var it in items.ToArray())
            if (s >= it.at) it.t.Goto(s - it.at);
    }

    public Sequence Insert(float atPosition, Tween t)
    {
        DOTween.tweens.Remove(t);
        items.Add((atPosition, t));
        dur = Math.Max(dur, atPosition + t.dur * t.loops);
        return this;
    }
    public Sequence Append(Tween t) => Insert(dur, t);
}

public static class DOTween
{
    internal static readonly List<Tween> tweens = new List<Tween>();

    internal static T Add<T>(T t) where T : Tween { tweens.Add(t); return t; }

    // The only clock of tweens; tweens created during this call wait for the next one.
    public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
    {
        foreach (var t in tweens.ToArray())
        {
            if (!t.active || t.completed) continue;
            if (t.target is UnityEngine.Object o && o == null) { t.Kill(); continue; }
            float d = t.indep ? unscaledDeltaTime : deltaTime;
            // As DOTween's safe mode: an error inside a callback is logged, the other tweens go on.
            try { t.Goto(t.pos += d); }
            catch (Exception e) { UnityEngine.Debug.LogWarning("DOTween safe mode: " + e.GetType().Name + " in a tween callback: " + e.Message); }
            if (t.completed) t.Kill();
        }
    }

    public static Sequence Sequence() => Add(new Sequence());

    // Kills the tweens whose target or id equals targetOrId; returns how many.
    public static int Kill(object targetOrId, bool complete = false)
    {
        var hit = tweens.FindAll(t => Equals(t.target, targetOrId) || Equals(t.id, targetOrId));
        foreach (var t in hit) t.Kill(complete);
        return hit.Count;
    }

    public static void KillAll() { foreach (var t in tweens.ToArray()) t.Kill(); }
}

public static class DOVirtual
{
    // Ignores the time scale unless ignoreTimeScale is false.
    public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true) =>
        DOTween.Add(new Tweener { dur = delay, onStep = callback, indep = ignoreTimeScale, ease = Ease.Linear });
}

public static class TweenSettingsExtensions
{
    public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
    public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops; return t; }
    public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.indep = isIndependentUpdate; return t; }
    public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
}
