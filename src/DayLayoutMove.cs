/*
 * Slides the day strip horizontally so the current day's slot lines up with the layout's left
 * padding, but only when there are more days than showNumber; with fewer, it disables any child
 * ScrollRect. The first slide runs 0.2 s after Start through Invoke. LayoutRootX keeps the root's
 * starting x for the optional per-frame alignment in Update.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
///  天布局滑动控制
/// 功能暂时不需要
/// </summary>
public class DayLayoutMove : MonoBehaviour
{
    public RectTransform LayoutRoot;
    public DailyBonusControl dailyBonusControl;
    public HorizontalLayoutGroup horizontalLayoutGroup;
    public int showNumber = 5;
    public float offset_XX;
    public bool AlwaysUpdatePosition;

    private float LayoutRootX;

    void Start()
    {
        if (dailyBonusControl == null)
        {
            dailyBonusControl = GetComponent<DailyBonusControl>();
        }
        if (horizontalLayoutGroup == null)
        {
            horizontalLayoutGroup = GetComponentInChildren<HorizontalLayoutGroup>();
        }
        Invoke("FreshPosition", 0.2f);

        LayoutRootX = LayoutRoot.anchoredPosition.x;
    }

    public void FreshPosition()
    {
        if (doFresh())
        {
            // Moves the root by the slot's x minus the left padding, plus offset_XX: root x 0,
            // slot x 450, padding 50 and offset 0 give -400.
            float ToPosition_X = LayoutRoot.anchoredPosition.x - (dailyBonusControl.dayList[Daynumber()].GetComponent<RectTransform>().anchoredPosition.x - horizontalLayoutGroup.padding.left) + offset_XX;

            StartCoroutine(DoLerp(LayoutRoot, ToPosition_X, 1,()=> { }));
        }
        else
        {
            if (GetComponentInChildren<ScrollRect>() != null)
            {
                GetComponentInChildren<ScrollRect>().enabled = false;
            }
        }


    }

    public bool doFresh()
    {
        if (dailyBonusControl.dayList.Count <= showNumber)
        {
            return false;
        }

        return true;
    }

    public int Daynumber()
    {
        int today = PlayerPrefs.GetInt(dailyBonusControl.DayNumber);
        if (today <= 0)
        {
            today = 0;
        }

        // This is integer division, so the default showNumber 5 gives 2: slots 0 to 2 all align on
        // slot 2, and the strip only moves on from slot 3.
        if (today <= showNumber / 2)
        {
            today = showNumber / 2;
        }

        return today;
    }

    public void Update()
    {
        if (AlwaysUpdatePosition)
        {
            float ToPosition_X = LayoutRootX - (dailyBonusControl.dayList[Daynumber()].GetComponent<RectTransform>().anchoredPosition.x - horizontalLayoutGroup.padding.left) + offset_XX;
            LayoutRoot.anchoredPosition = new Vector2(ToPosition_X, LayoutRoot.anchoredPosition.y);
        }
    }

    //过渡效果
    public IEnumerator DoLerp(RectTransform c, float to, float time, System.Action callback)
    {
        // Each frame lerps from the current x by timer / time of the remaining gap, which eases
        // out; the line after the loop snaps exactly to the target.
        var timer = 0f;

        while (timer <= time)
        {
            timer += Time.deltaTime;
            c.anchoredPosition = new Vector2(Mathf.Lerp(c.anchoredPosition.x, to, timer / time), c.anchoredPosition.y);
            yield return null;
        }

        c.anchoredPosition = new Vector2(to, c.anchoredPosition.y);

        if (callback != null)
        {
            callback();
        }
    }
}
