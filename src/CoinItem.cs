/*
 * Gives a day cell its visuals, animation and sound on top of the base day item. The state setters
 * toggle the ad and claimed overlays and swap the day number for TODAY. Both claim methods play
 * the reward animation and pass the callback to the base class only after the animation time has
 * passed, so the caller's bookkeeping runs after the animation. The sound plays whenever reward
 * events fire.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
/// <summary>
/// 赚钱的单天控件
/// </summary>
public class CoinItem : OneDayItem
{
    [Header("一般奖励显示")]
    public GameObject nomalRewardShow;
    [Header("广告奖励显示")]
    public GameObject ADRewardShow;
    [Header("已经领取显示")]
    public GameObject hasGotRewardShow;

    [Header("奖励时播放的音效")]
    public AudioClip sound;
    AudioSource getRewardsAudio;

    public Text dayText;
    public Text todayText;

    public GetRewardAnim nomalRewardAnim;

    void Awake()
    {
        Int();
    }
    // 初始化
    public override void Int()
    {
        base.Int();

        hasGotRewardShow.gameObject.SetActive(false);
        ADRewardShow.SetActive(false);

        //初始化音效
        getRewardsAudio = gameObject.AddComponent<AudioSource>();
        getRewardsAudio.clip = sound;
        getRewardsAudio.loop = false;
        getRewardsAudio.playOnAwake = false;
    }
    //常规奖励内容处理
    public override void GetNomalReward(Action callBack = null)
    {
        //今天就是领取
        SetTodayChoosed();

        float time = nomalRewardAnim.animTime;
        //动画
        nomalRewardAnim.PlayAnim();
        //延迟的方法是UITween为了callback 而且这样的效果会好一点
        DOVirtual.DelayedCall(time, delegate ()
        {
            // The base implementation invokes callBack right away, so delaying this call by the
            // animation time is what defers the caller's follow-up.
            base.GetNomalReward(callBack);
        });
    }
    //广告内容处理
    public override void GetADsReward(Action callBack = null)
    {
        //动画
        float time = nomalRewardAnim.animTime;
        nomalRewardAnim.PlayAnim();
        DOVirtual.DelayedCall(time, delegate ()
        {
            base.GetADsReward(callBack);
        });
    }
    /// <summary>
    /// 设置为广告标签
    /// </summary>
    public override void SetWatchAds()
    {
        base.SetWatchAds();
        ADRewardShow.SetActive(true);
    }
    /// <summary>
    /// 设置为已领取
    /// </summary>
    public override void SetToHasGet()
    {
        base.SetToHasGet();

        hasGotRewardShow.SetActive(true);
        ADRewardShow.SetActive(false);
    }
    /// <summary>
    /// 设置为已是今天
    /// </summary>
    public override void SetTodayChoosed()
    {
        base.SetTodayChoosed();
        // Clearing the number leaves only TODAY visible, and no code in this class writes dayText
        // again, so the cell keeps that label.
        dayText.text = string.Empty;
        todayText.text = "TODAY";
    }

    public override void InvokeRewardEvent(bool nomalReward = true, bool watchAdsReward = false)
    {
        base.InvokeRewardEvent(nomalReward, watchAdsReward);
        PlaySound();
    }

    //播放音效
    public void PlaySound()
    {
        getRewardsAudio.Play();
    }
}
