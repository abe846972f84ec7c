using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using eeGames.Widget;

/// <summary>
/// Tip widget showing the items just got. Set icons are played in (the item animation) and the tip
/// closes when that ends; without icons the player closes it with its close button. OnHide is raised
/// once, when it closes.
/// </summary>
public class ItemsTipW : Widget
{
    public UnityEvent OnHide = new UnityEvent();
    public Image[] icons;
    public Button closeButton;
    public float animTime = 1f;
    bool closed;

    protected virtual void Start()
    {
        if (closeButton != null)
            closeButton.onClick.AddListener(Close);
    }

    public void SetIcons(Sprite[] sprites)
    {
        for (int i = 0; i < icons.Length; i++)
        {
            icons[i].gameObject.SetActive(i < sprites.Length);
            if (i < sprites.Length)
                icons[i].sprite = sprites[i];
        }
        PlayItemAnim();
    }

    // The icons grow in, unscaled like the delayed calls around the tip, then the tip closes.
    protected virtual void PlayItemAnim()
    {
        for (int i = 0; i < icons.Length; i++)
        {
            icons[i].transform.localScale = Vector3.zero;
            icons[i].transform.DOScale(1, animTime).SetUpdate(true);
        }
        DOVirtual.DelayedCall(animTime, PlayItemAnimFinish);
    }

    protected virtual void PlayItemAnimFinish()
    {
        Close();
    }

    public void Close()
    {
        if (closed)
            return;
        closed = true;
        DestroyWidget();
        OnHide.Invoke();
    }
}
