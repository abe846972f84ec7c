// What the Unity editor stores as scene and prefab files, built here in code: the shared builders.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void RegisterAll()
    {
        RegisterCover();
        RegisterGarage();
        RegisterIngame();
        RegisterRewards();
        RegisterFirstPurchase();
    }

    public static GameObject Obj(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    /// <summary>A UITween group; one that starts hidden is built active with isShow false, so that its
    /// Awake registers it and hides it.</summary>
    public static GameObject Group(string tweenName, Transform parent, bool shown = true)
    {
        GameObject go = Obj(tweenName, parent);
        UITween tween = go.AddComponent<UITween>();
        tween.tweenName = tweenName;
        tween.isShow = shown;
        return go;
    }

    /// <summary>A Button whose click calls METHOD on TARGET, wired as the editor does, so clones keep it.</summary>
    public static Button Btn(string name, Transform parent, Object target = null, string method = null, params object[] args)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        if (target != null) button.onClick.AddPersistentListener(target, method, args);
        return button;
    }

    public static Text Txt(string name, Transform parent, string text = "")
    {
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }
}
