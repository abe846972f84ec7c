/*
 * Serves as the base day slot, holding UnityEvents for the normal and ad rewards and virtual hooks
 * the panel calls to restyle the slot or claim. Here the style hooks do nothing and the claim
 * methods run the callback immediately, so animating subclasses delay their call to the base
 * method instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
/// <summary>
/// 单天信息及获取奖励的接口
/// </summary>
public class OneDayItem : MonoBehaviour
{
    [Header("一般奖励内容")]
    public UnityEvent todayReward;
    [Header("看广告额外奖励内容")]
    public UnityEvent watchADsReward;

    //圆球初始化
    public virtual void Int()
    {

    }
    /// <summary>
    /// 获取一般奖励时的处理
    /// </summary>
    /// <param name="callBack"></param>
    public virtual void GetNomalReward(System.Action callBack = null)
    {
        if (callBack != null)
        {
            callBack();
            // This clears only the local parameter; the caller's delegate is untouched.
            callBack = null;
        }
    }
    /// <summary>
    /// 获取广告额外奖励时的处理
    /// </summary>
    /// <param name="callBack"></param>
    public virtual void GetADsReward(System.Action callBack = null)
    {
        if (callBack != null)
        {
            callBack();
            callBack = null;
        }
    }
    /// <summary>
    /// 设置成已领取的样式
    /// </summary>
    /// <param name="isNomal">由常规状态变为已领取</param>
    public virtual void SetGetNomalReward(bool isNomal = true)
    {

    }
    /// <summary>
    /// 设置为看广告样式
    /// </summary>
    public virtual void SetWatchAds()
    {

    }
    /// <summary>
    /// 设置为已领取样式
    /// </summary>
    public virtual void SetToHasGet()
    {

    }
    /// <summary>
    /// 设置为今天样式
    /// </summary>
    public virtual void SetTodayChoosed()
    {

    }

    /// <summary>
    /// 触发奖励的相关事件
    /// </summary>
    public virtual void InvokeRewardEvent(bool nomalReward = true, bool watchAdsReward = false)
    {
        // The flags choose which event fires; both can fire in one call, and a null event is
        // skipped.
        if (nomalReward && todayReward != null)
        {
            todayReward.Invoke();
        }
        if (watchAdsReward && watchADsReward != null)
        {
            watchADsReward.Invoke();
        }
    }
}
