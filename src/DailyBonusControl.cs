/*
 * Runs a daily login reward strip whose progress lives only in PlayerPrefs: the stored day of
 * year, the current slot index and two claim flags. Start first moves the slot for a new calendar
 * day, then wires the ad and claim buttons and redraws the day items from the stored values. A
 * claim has the day item animate. In the item's callback it then fires the item's reward events,
 * saves the matching flag, redraws and posts notifications. The ad claim starts from the ad
 * button's completion hook.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyBonusControl : MonoBehaviour
{
    //奖励领取时的回调事件
    public delegate void GetReward();

    /// <summary>
    /// Static, so one subscription hears claims from every panel; it is raised inside the claim
    /// callbacks after the flag is saved and the strip redrawn.
    /// </summary>
    public static event GetReward OnGetReward;

    //天数列表
    public List<OneDayItem> dayList;

    //看广告获取奖励按钮
    public RewardWatchAdButtonItem watchAdToGetMoreReward;

    //获取奖励按钮
    public Button getRewardButton;

    //运行模式
    public enum loopType
    {
        continueLastDay = 0,//继续上次的天数
        restart = 1,//重新开始
    }
    public loopType dayLoop = loopType.restart;
    [HideInInspector]
    public string NowDay = "NowDay";//自然的 “今天是一年中第几天”
    [HideInInspector]
    public string DayNumber = "DayNumber";//按顺序保存多日的天数
    /// <summary>
    /// Key names for PlayerPrefs; the static helpers below read the literals "HasGotReward" and
    /// "HasGotADsReward" directly, so changing these fields leaves those helpers on the old keys.
    /// </summary>
    [HideInInspector]
    public string HasGotReward = "HasGotReward";//有没有领取今日的常规奖励
    [HideInInspector]
    public string HasGotADsReward = "HasGotADsReward";//有没有领取今日的广告额外奖励

    void Start()
    {
        CheckIsNewDay();

        // The ad button calls finishWatchAdAction after a completed ad, which grants the ad reward
        // through FinishWatchAd.
        watchAdToGetMoreReward.finishWatchAdAction = FinishWatchAd;
        watchAdToGetMoreReward.availableActionButton = OnClickWatchVideo;

        getRewardButton.onClick.AddListener(OnClickGetRewards);

        FreshDayState();
    }
    /// <summary>
    /// 查看现在是哪一天
    /// </summary>
    public void CheckIsNewDay()
    {
        // The default 0 never equals a DayOfYear (1 to 366), so a first launch always counts as a
        // new day.
        int today = PlayerPrefs.GetInt(NowDay, 0);
        //如果日期发生了变化
        if (DateTime.Now.DayOfYear != today)
        {
            // Stamping today counts the new day once, however often the panel opens before a claim.
            PlayerPrefs.SetInt(NowDay, DateTime.Now.DayOfYear);
            //把各种标志变量复原
            PlayerPrefs.SetInt(HasGotReward, 0);
            PlayerPrefs.SetInt(HasGotADsReward, 0);

            // Example with 7 days, a new day and slot 6 stored: restart makes it -1 and then 0,
            // while continueLastDay makes it 5, which the yesterday check raises back to 6.
            int pos = PlayerPrefs.GetInt(DayNumber, -1);
            if (pos == dayList.Count - 1)
            {
                if (dayLoop == loopType.restart)
                {
                    pos = -1;
                    PlayerPrefs.SetInt(DayNumber, pos);
                }
                if (dayLoop == loopType.continueLastDay)
                {
                    pos = dayList.Count - 2;
                    PlayerPrefs.SetInt(DayNumber, pos);
                }
            }
            if (pos == -1)
            {
                pos = 0;
                PlayerPrefs.SetInt(DayNumber, pos);
            }
            else if (DateTime.Now.AddDays(-1).DayOfYear == today)
            {
                pos++;
                PlayerPrefs.SetInt(DayNumber, pos);
            }
            else
            {
                pos = 0;
                PlayerPrefs.SetInt(DayNumber, pos);
            }
        }
    }
    /// <summary>
    /// 刷新状态
    /// </summary>
    public void FreshDayState()
    {
        int pos = PlayerPrefs.GetInt(DayNumber, -1);
        // Unclaimed shows earlier days as claimed, today highlighted and both buttons. With only
        // the normal reward claimed, today also gets the ad tag and only the ad button stays. With
        // both claimed, today itself shows as claimed and both buttons are hidden. Buttons are
        // hidden by scale, not deactivated.
        if (!HasGot_NomalReward())
        { //没领取奖励时
            for (int i = 0; i < dayList.Count; i++)
            {
                if (i < pos)
                {
                    dayList[i].SetToHasGet(); //设置之前的天数为已领取的状态
                }
            }
            //设置当天的状态 与setTohasget的区别就是没领取和领取过的展示是不一样的，比如TODAY 这种
            dayList[pos].SetTodayChoosed();

            //设置按钮状态
            watchAdToGetMoreReward.transform.localScale = Vector3.one;
            getRewardButton.gameObject.transform.localScale = Vector3.one;
        }
        else
        { //领取过奖励时
            dayList[pos].SetGetNomalReward(false);
            if (HasGot_ADsReward()) //翻倍奖励领取了
            {
                for (int i = 0; i < dayList.Count; i++)
                {
                    // Using <= pos, unlike the other branches, also marks today's cell as claimed.
                    if (i <= pos)
                    {
                        dayList[i].SetToHasGet();
                    }
                }
                dayList[pos].SetTodayChoosed();

                //设置按钮状态
                watchAdToGetMoreReward.transform.localScale = Vector3.zero;
                getRewardButton.gameObject.transform.localScale = Vector3.zero;

                UITween.ShowTween("DailyTip");
            }
            if (!HasGot_ADsReward()) //翻倍奖励没领取
            {
                for (int i = 0; i < dayList.Count; i++)
                {
                    if (i < pos)
                    {
                        dayList[i].SetToHasGet();
                    }
                }
                dayList[pos].SetTodayChoosed();
                dayList[pos].SetWatchAds();

                //设置按钮状态
                watchAdToGetMoreReward.transform.localScale = Vector3.one;
                getRewardButton.gameObject.transform.localScale = Vector3.zero;
            }
        }
    }

    //点击获取一般奖励
    public void OnClickGetRewards()
    {
        if (!HasGot_NomalReward())
        {
            GetRewards();

            // The flag is saved only after the claim animation, so disabling the Button keeps a
            // second click from starting another claim meanwhile.
            getRewardButton.enabled = false;
        }
    }
    public void OnClickGetRewards_Delay(float delayTime)
    {
        if (!HasGot_NomalReward())
        {
            // Invoke finds the method by its name string; unlike OnClickGetRewards, this path
            // leaves the button enabled.
            Invoke("DelayOnClickGetRewards", delayTime);
        }
    }
    private void DelayOnClickGetRewards()
    {
        GetRewards();
    }

    /// <summary>
    /// Reads the day from DayNumber, so CheckIsNewDay must have run first. The claim flags are
    /// written only in the item's callback after its animation, while FreshRedPointSymbol is posted
    /// at once.
    /// </summary>
    public void GetRewards(bool nomalReward = true, bool watchAdsReward = false)
    {
        //奖励参数信息在设定奖励中预设设定好
        int dayNumber = PlayerPrefs.GetInt(DayNumber, -1);
        if (nomalReward)
        {
            dayList[dayNumber].GetNomalReward(() =>
            {
                dayList[dayNumber].InvokeRewardEvent(nomalReward, false);

                PlayerPrefs.SetInt(HasGotReward, 1);
                PlayerPrefs.SetInt(NowDay, DateTime.Now.DayOfYear);

                FreshDayState();

                NotificationCenter.DefaultCenter.PostNotification(this, "FreshCheckState");

                if (OnGetReward != null) OnGetReward();  //调用 获取返回
            });
        }
        else
        {
            dayList[dayNumber].GetADsReward(() =>
            {
                dayList[dayNumber].InvokeRewardEvent(false, watchAdsReward);

                PlayerPrefs.SetInt(HasGotADsReward, 1);
                PlayerPrefs.SetInt(NowDay, DateTime.Now.DayOfYear);

                FreshDayState();

                NotificationCenter.DefaultCenter.PostNotification(this, "FreshCheckState");

                if (OnGetReward != null) OnGetReward();

                UITween.ShowTween("DailyTip");
            });
        }

        // With an animating item such as CoinItem the callback has not run yet, so listeners still
        // read the old flags; a base OneDayItem runs its callback before this line.
        NotificationCenter.DefaultCenter.PostNotification(this, "FreshRedPointSymbol");
    }

    /// <summary>
    /// Usable without a panel instance but bound to the literal key; a missing key reads as 0,
    /// meaning not claimed.
    /// </summary>
    public static bool HasGotNomalReward()
    {
        if (PlayerPrefs.GetInt("HasGotReward") == 0)
        {
            return false;
        }
        return true;
    }
    public static bool HasGotAdsReward()
    {
        if (PlayerPrefs.GetInt("HasGotADsReward") == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Stamps the day before returning, so only the first call on each calendar day gets true; it
    /// uses its own key, apart from the reward state.
    /// </summary>
    public static bool TodayIsFirstEnterGame()
    {
        int today = PlayerPrefs.GetInt("IsFirstEnter_TodayData", 0);
        if (DateTime.Now.DayOfYear != today)
        {
            PlayerPrefs.SetInt("IsFirstEnter_TodayData", DateTime.Now.DayOfYear);
            return true;
        }
        return false;
    }
    //-------------------------------------------
    public bool HasGot_NomalReward()
    {
        if (PlayerPrefs.GetInt(HasGotReward) == 0)
        {
            return false;
        }
        return true;
    }
    public bool HasGot_ADsReward()
    {
        if (PlayerPrefs.GetInt(HasGotADsReward) == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 看我的超级无敌绚丽的广告吧
    /// </summary>
    /// <param name="target"></param>
    private void OnClickWatchVideo(RewardWatchAdButtonItem target)
    {
        ZallalinSDK.Instance().WatchRewardAd(target);
    }
    /// <summary>
    /// 看完广告后要做的事
    /// </summary>
    public void FinishWatchAd()
    {
        //给予奖励
        GetRewards(false, true);

        // Disabling the component stops its Update polling of ad readiness; button visibility
        // comes from FreshDayState.
        watchAdToGetMoreReward.enabled = false;
    }

    /// <summary>
    /// 开始时去找天数信息
    /// </summary>
    [ContextMenu("查找days")]
    public void SearchDays()
    {
        // Rebuilds the list in hierarchy order, which becomes the slot order that DayNumber
        // indexes.
        dayList.Clear();
        var items = GetComponentsInChildren<OneDayItem>();
        for (int i = 0; i < items.Length; i++)
        {
            dayList.Add(items[i]);
        }
    }
}
