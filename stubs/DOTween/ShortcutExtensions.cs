// Stand-in for DOTween (DG.Tweening): shortcut tweens on engine objects.
using System;
using UnityEngine;
using V4 = System.Numerics.Vector4;

namespace DG.Tweening;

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

    public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) => Vec(t, () => t.localScale, v => t.localScale = v, endValue, duration);
    public static Tweener DOScale(this Transform t, float endValue, float duration) => t.DOScale(new Vector3(endValue, endValue, endValue), duration);

    // Tweens the Euler angles, the shortest way on each axis (DOTween's RotateMode.Fast).
    public static Tweener DORotate(this Transform t, Vector3 endValue, float duration)
    {
        Tweener r = Vec(t, () => t.eulerAngles, v => t.rotation = Quaternion.Euler(v), endValue, duration);
        r.angles = true;
        return r;
    }

    public static Tweener DOColor(this Material m, Color endValue, float duration) => Col(m, () => m.color, c => m.color = c, endValue, duration);

    // Random offsets shrinking to nothing, one per vibration (10), back to the start at the end.
    public static Tweener DOShakeScale(this Transform t, float duration, float strength) =>
        Path(t.DOScale(t.localScale, duration), 10, i => new Vector3(R(), R(), R()) * strength * (1 - (float)i / 10));

    static float R() => UnityEngine.Random.Range(-1f, 1f);
    static Tweener Path(Tweener r, int n, Func<int, Vector3> point)
    {
        var pts = new V4[n + 2];
        for (int i = 0; i < n; i++) pts[i + 1] = V(point(i));
        r.ease = Ease.Linear;
        r.path = e => { float f = e * (n + 1); int i = Math.Min((int)f, n); return V4.Lerp(pts[i], pts[i + 1], f - i); };
        return r;
    }

    public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
}
