using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// A UI group shown and hidden by name: it scales in from zero, and out to zero and then goes inactive.
/// isShow is the state to start in, then the state it is in.
/// </summary>
public class UITween : MonoBehaviour
{
    // Every live UITween, hidden (inactive) ones too, so a hidden group can be shown again.
    static List<UITween> all = new List<UITween>();

    public string tweenName;
    public bool isShow = true;
    public float duration = 0.3f;

    Vector3 showScale;
    bool ready;

    void Awake()
    {
        Init();
    }

    void Init()
    {
        if (ready)
        {
            return;
        }
        ready = true;
        all.Add(this);
        showScale = transform.localScale;
        if (!isShow)
        {
            SetHide();
        }
    }

    void OnDestroy()
    {
        all.Remove(this);
    }

    public void Show()
    {
        Init();
        isShow = true;
        transform.DOKill();
        gameObject.SetActive(true);
        transform.DOScale(showScale, duration).SetUpdate(true);
    }

    public void Hide()
    {
        Init();
        if (!isShow)
        {
            return;
        }
        isShow = false;
        transform.DOKill();
        transform.DOScale(Vector3.zero, duration).SetUpdate(true).OnComplete(delegate { gameObject.SetActive(false); });
    }

    public void SetShow()
    {
        Init();
        isShow = true;
        transform.DOKill();
        transform.localScale = showScale;
        gameObject.SetActive(true);
    }

    public void SetHide()
    {
        isShow = false;
        transform.DOKill();
        transform.localScale = Vector3.zero;
        gameObject.SetActive(false);
    }

    // The registered groups, and active ones whose Awake has not run yet (a group shown from
    // another object's Awake or OnEnable while the scene is still starting).
    static List<UITween> Named(string name)
    {
        List<UITween> list = new List<UITween>(all);
        foreach (UITween t in FindObjectsOfType<UITween>())
        {
            if (!list.Contains(t))
            {
                list.Add(t);
            }
        }
        return list.FindAll(t => t != null && t.tweenName == name);
    }

    public static void ShowTween(string name)
    {
        foreach (UITween t in Named(name))
        {
            t.Show();
        }
    }

    public static void HideTween(string name)
    {
        foreach (UITween t in Named(name))
        {
            t.Hide();
        }
    }

    public static void SetTweenHide(string name)
    {
        foreach (UITween t in Named(name))
        {
            t.Init();
            t.SetHide();
        }
    }
}
