// Stand-in for DOTween (DG.Tweening): tweens, sequences, delayed calls, eases and loops, advanced only by DOTween.ManualUpdate.
using System;
using System.Collections.Generic;
using V4 = System.Numerics.Vector4;

namespace DG.Tweening;

public delegate void TweenCallback();
public delegate T DOGetter<out T>();
public delegate void DOSetter<in T>(T pNewValue);
// Grouped In, Out, InOut per curve family (see Tween.Evaluate).
public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce }
public enum LoopType { Restart, Yoyo, Incremental }

public abstract class Tween
{
    internal object target, id;
    internal float dur, delay, delayEl, pos;
    internal int loops = 1, cur;
    internal LoopType loopType;
    internal Ease ease = Ease.OutQuad;
    internal bool indep, relative, started, completed, active = true, playing = true, autoKill = true;
    internal TweenCallback onStart, onUpdate, onStep, onComplete, onKill;

    internal abstract void Startup();
    internal abstract void Apply(float e, int loop);

    // Renders the tween at time t (after its delay), firing its callbacks.
    internal void Goto(float t)
    {
        if (!started) { started = true; Startup(); onStart?.Invoke(); }
        float full = dur <= 0 ? 0 : loops < 0 ? float.PositiveInfinity : dur * loops;
        bool done = t >= full, was = completed;
        t = done ? full : Math.Max(t, 0);
        int loop = dur <= 0 ? Math.Max(loops, 1) - 1 : Math.Min((int)(t / dur), done ? loops - 1 : int.MaxValue);
        if (loop > cur) { Render(1, cur); onStep?.Invoke(); }
        cur = loop;
        Render(dur <= 0 ? 1 : (t - loop * dur) / dur, loop);
        completed = done;
        onUpdate?.Invoke();
        if (done && !was) { onStep?.Invoke(); onComplete?.Invoke(); }
    }

    void Render(float p, int loop) => Apply(Evaluate(ease, loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - p : p), loop);

    internal static float Evaluate(Ease e, float t)
    {
        if (e == Ease.Unset) e = Ease.OutQuad;
        if (e == Ease.Linear) return t;
        int family = ((int)e - 2) / 3, kind = ((int)e - 2) % 3;
        Func<float, float> inF = family == 0 ? x => 1 - MathF.Cos(x * MathF.PI / 2) : family == 1 ? x => x * x : family == 2 ? x => x * x * x
            : family == 3 ? x => x * x * (2.70158f * x - 1.70158f) : x => 1 - OutBounce(1 - x);
        return kind == 0 ? inF(t) : kind == 1 ? 1 - inF(1 - t) : t < 0.5f ? inF(2 * t) / 2 : 1 - inF(2 - 2 * t) / 2;
    }

    static float OutBounce(float t)
    {
        const float n = 7.5625f, d = 2.75f;
        if (t < 1 / d) return n * t * t;
        if (t < 2 / d) return n * (t -= 1.5f / d) * t + 0.75f;
        if (t < 2.5f / d) return n * (t -= 2.25f / d) * t + 0.9375f;
        return n * (t -= 2.625f / d) * t + 0.984375f;
    }

    public void Kill(bool complete = false)
    {
        if (complete) Complete();
        if (!active) return;
        active = false;
        DOTween.tweens.Remove(this);
        onKill?.Invoke();
    }

    // Jumps to the end (no effect on infinite loops); killed after if auto-kill is on.
    public void Complete()
    {
        if (!active || completed || loops < 0) return;
        Goto(float.MaxValue);
        if (autoKill) Kill();
    }

    public bool IsActive() => active;
    public bool IsPlaying() => active && playing && !completed;
}

public class Tweener : Tween
{
    internal Func<V4> get;
    internal Action<V4> set;
    internal V4 start, end, change;
    internal bool fromSet, angles;
    internal Func<float, V4> path; // offsets from start (shake, punch)

    internal override void Startup()
    {
        if (set == null) return;
        if (!fromSet) { start = get(); if (relative) end += start; }
        change = end - start;
        if (angles) change = new V4(Wrap(change.X), Wrap(change.Y), Wrap(change.Z), 0);
    }

    static float Wrap(float a) { a %= 360; return a > 180 ? a - 360 : a < -180 ? a + 360 : a; }

    internal override void Apply(float e, int loop)
    {
        if (set != null) set(path != null ? start + path(e) : start + change * (loopType == LoopType.Incremental ? loop + e : e));
    }
}

public class Sequence : Tween
{
    readonly List<(float at, Tween t, TweenCallback cb)> items = new List<(float, Tween, TweenCallback)>();
    float last = -1, lastAt;
    int lastLoop;

    internal Sequence() { ease = Ease.Linear; }
    internal override void Startup() { }

    internal override void Apply(float e, int loop)
    {
        float s = e * dur;
        if (loop != lastLoop) { lastLoop = loop; last = -1; }
        // Tweens not reached yet go back to their start, latest first, so earlier ones win on a shared target.
        for (int i = items.Count - 1; i >= 0; i--)
            if (items[i].t != null && items[i].t.started && s < items[i].at) items[i].t.Goto(0);
        foreach (var it in items.ToArray())
        {
            if (s < it.at) continue;
            if (it.t != null) it.t.Goto(s - it.at - it.t.delay);
            else if (it.at > last) it.cb();
        }
        last = s;
    }

    public Sequence Insert(float atPosition, Tween t)
    {
        DOTween.tweens.Remove(t);
        if (t.loops < 0) t.loops = 1;
        items.Add((atPosition, t, null));
        lastAt = atPosition;
        dur = Math.Max(dur, atPosition + t.delay + t.dur * t.loops);
        return this;
    }
    public Sequence Append(Tween t) => Insert(dur, t);
    public Sequence Join(Tween t) => Insert(lastAt, t);
    public Sequence AppendInterval(float interval) { dur += interval; return this; }
    public Sequence InsertCallback(float atPosition, TweenCallback callback)
    {
        items.Add((atPosition, null, callback));
        dur = Math.Max(dur, atPosition);
        return this;
    }
    public Sequence AppendCallback(TweenCallback callback) => InsertCallback(dur, callback);
    public Sequence PrependInterval(float interval)
    {
        for (int i = 0; i < items.Count; i++) items[i] = (items[i].at + interval, items[i].t, items[i].cb);
        lastAt += interval;
        dur += interval;
        return this;
    }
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
            if (!t.active || !t.playing || t.completed) continue;
            if (t.target is UnityEngine.Object o && o == null) { t.Kill(); continue; }
            float d = t.indep ? unscaledDeltaTime : deltaTime;
            if (t.delayEl < t.delay) { t.delayEl += d; if (t.delayEl < t.delay) continue; d = t.delayEl - t.delay; }
            // As DOTween's safe mode: an error inside a callback is logged, the other tweens go on.
            try { t.Goto(t.pos += d); }
            catch (Exception e) { UnityEngine.Debug.LogWarning("DOTween safe mode: " + e.GetType().Name + " in a tween callback: " + e.Message); }
            if (t.completed && t.autoKill) t.Kill();
        }
    }

    public static Sequence Sequence() => Add(new Sequence());

    public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
        ShortcutExtensions.Num(null, () => getter(), v => setter(v), endValue, duration);

    // Kills the tweens whose target or id equals targetOrId; returns how many.
    public static int Kill(object targetOrId, bool complete = false)
    {
        var hit = tweens.FindAll(t => Equals(t.target, targetOrId) || Equals(t.id, targetOrId));
        foreach (var t in hit) t.Kill(complete);
        return hit.Count;
    }

    public static void KillAll(bool complete = false) { foreach (var t in tweens.ToArray()) t.Kill(complete); }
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
    public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops; t.loopType = loopType; return t; }
    public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
    public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.indep = isIndependentUpdate; return t; }
    public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
    public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }
    public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
    public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
    public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
    public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }
    public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }

    // Turns a TO tween into a FROM tween: the target jumps to the given value now and tweens back.
    public static T From<T>(this T t, bool isRelative = false) where T : Tweener
    {
        V4 c = t.get();
        t.start = isRelative || t.relative ? c + t.end : t.end;
        t.end = c;
        t.fromSet = true;
        t.set(t.start);
        return t;
    }
}
