// Stand-in for DOTween (DG.Tweening): shortcut tweens on engine objects.
using System;
using UnityEngine;
using UnityEngine.UI;
using V4 = System.Numerics.Vector4;

namespace DG.Tweening;

public enum RotateMode { Fast, FastBeyond360 }

public static class ShortcutExtensions
{
    static V4 V(Vector3 v) => new V4(v.x, v.y, v.z, 0);
    static Vector3 V3(V4 v) => new Vector3(v.X, v.Y, v.Z);
    static V4 V(Color c) => new V4(c.r, c.g, c.b, c.a);
    static Color C(V4 v) => new Color(v.X, v.Y, v.Z, v.W);

    static Tweener Make(object target, Func<V4> get, Action<V4> set, V4 end, float duration) =>
        DOTween.Add(new Tweener { target = target, get = get, set = set, end = end, dur = duration });
    static Tweener Vec(object o, Func<Vector3> get, Action<Vector3> set, Vector3 end, float d) => Make(o, () => V(get()), v => set(V3(v)), V(end), d);
    static Tweener Col(object o, Func<Color> get, Action<Color> set, Color end, float d) => Make(o, () => V(get()), v => set(C(v)), V(end), d);
    internal static Tweener Num(object o, Func<float> get, Action<float> set, float end, float d) => Make(o, () => new V4(get(), 0, 0, 0), v => set(v.X), new V4(end, 0, 0, 0), d);

    public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) => Vec(t, () => t.localScale, v => t.localScale = v, endValue, duration);
    public static Tweener DOScale(this Transform t, float endValue, float duration) => t.DOScale(new Vector3(endValue, endValue, endValue), duration);
    public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) => Vec(t, () => t.position, v => t.position = v, endValue, duration);
    public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) => Vec(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);
    public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
        Num(t, () => t.localPosition.x, x => { var p = t.localPosition; p.x = x; t.localPosition = p; }, endValue, duration);
    public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
        Num(t, () => t.localPosition.y, y => { var p = t.localPosition; p.y = y; t.localPosition = p; }, endValue, duration);

    // Tweens the Euler angles; Fast takes the shortest way on each axis.
    public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
        Rot(Vec(t, () => t.eulerAngles, v => t.rotation = Quaternion.Euler(v), endValue, duration), mode);
    public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
        Rot(Vec(t, () => t.localEulerAngles, v => t.localRotation = Quaternion.Euler(v), endValue, duration), mode);
    static Tweener Rot(Tweener r, RotateMode mode) { r.angles = mode == RotateMode.Fast; return r; }

    public static Tweener DOColor(this Material m, Color endValue, float duration) => Col(m, () => m.color, c => m.color = c, endValue, duration);
    public static Tweener DOColor(this Graphic g, Color endValue, float duration) => Col(g, () => g.color, c => g.color = c, endValue, duration);
    public static Tweener DOFade(this Graphic g, float endValue, float duration) =>
        Num(g, () => g.color.a, a => { var c = g.color; c.a = a; g.color = c; }, endValue, duration);
    public static Tweener DOFade(this CanvasGroup g, float endValue, float duration) => Num(g, () => g.alpha, a => g.alpha = a, endValue, duration);

    // Random offsets (shrinking if fadeOut), one per vibration, back to the start at the end.
    public static Tweener DOShakeScale(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true) =>
        Path(t.DOScale(t.localScale, duration), vibrato, i => new Vector3(R(), R(), R()) * strength * (fadeOut ? 1 - (float)i / vibrato : 1));
    // Out to punch, then back past the start by elasticity, shrinking each time.
    public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1) =>
        Path(t.DOScale(t.localScale, duration), vibrato, i => punch * (1 - (float)i / vibrato) * (i % 2 == 0 ? 1 : -elasticity));

    static float R() => UnityEngine.Random.Range(-1f, 1f);
    static Tweener Path(Tweener r, int n, Func<int, Vector3> point)
    {
        n = Math.Max(n, 1);
        var pts = new V4[n + 2];
        for (int i = 0; i < n; i++) pts[i + 1] = V(point(i));
        r.ease = Ease.Linear;
        r.path = e => { float f = e * (n + 1); int i = Math.Min((int)f, n); return V4.Lerp(pts[i], pts[i + 1], f - i); };
        return r;
    }

    public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
}
