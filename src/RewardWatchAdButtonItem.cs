/*
 * Drives an ad button that polls reward-ad readiness every frame and redraws its texts and sprite
 * only when readiness changes. A click runs the available or unavailable callbacks according to
 * the last polled state; when none is ready, it can also show an info window. Completion of a
 * rewarded ad arrives through the OnRewardAdCompleted override and is passed on to the finish
 * callbacks. Each event has a plain Action and a variant that receives this button.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 查看广告的按钮显示
/// </summary>
public class RewardWatchAdButtonItem : ZallalinComponent
{
    public bool adStateFlag;
    public Text adStateAvailableText;
    public Text adStateNoAvailableText;
    public Image adStateImage;
    public Sprite availableSprite;
    public Sprite noAvailableSprite;

    /// <summary>
    /// This is the last state drawn; SetAdState copies adStateFlag into it, so Update redraws only
    /// when polled readiness changes.
    /// </summary>
    public bool preAdStateFalg = true;
    public bool showNoVailableAdDialog = true;

    //广告可查看的事件
    public System.Action availableAction;
    //广告不可查看的事件
    public System.Action noAvailableAction;
    //广告查看完成后的事件
    public System.Action finishWatchAdAction;

    public System.Action<RewardWatchAdButtonItem> availableActionButton;
    public System.Action<RewardWatchAdButtonItem> noAvailableActionButton;
    public System.Action<RewardWatchAdButtonItem> finishWatchAdActionButton;

    private void Awake()
    {
        // Draws whatever adStateFlag holds from the inspector, before Update first polls
        // readiness.
        SetAdState();
    }

    private void Update()
    {
        adStateFlag = ZallalinSDK.Instance().IsRewardAdReady();
        if (preAdStateFalg != adStateFlag)
        {
            SetAdState();
        }
    }

    [ContextMenu("SetAdState")]
    public void SetAdState()
    {
        if (adStateNoAvailableText != null)
        {
            adStateNoAvailableText.gameObject.SetActive(!adStateFlag);
        }
        if (adStateAvailableText != null)
        {
            adStateAvailableText.gameObject.SetActive(adStateFlag);
        }
        if (adStateImage != null)
        {
            if (adStateFlag)
            {
                adStateImage.sprite = availableSprite;
            }
            else
            {
                adStateImage.sprite = noAvailableSprite;
            }
        }
        preAdStateFalg = adStateFlag;
    }

    /// <summary>
    /// Branches on the flag from the latest Update poll, not on a fresh readiness query.
    /// </summary>
    public void OnClickWatchVideo()
    {
        //广告状态可用
        if (adStateFlag)
        {
            if (availableAction != null)
            {
                availableAction();
            }
            if (availableActionButton != null)
            {
                availableActionButton(this);
            }

        }
        else //广告不可用
        {
            if (noAvailableAction != null)
            {
                noAvailableAction();
            }
            if (noAvailableActionButton != null)
            {
                noAvailableActionButton(this);
            }
            //没有广告可用 提示提示框
            if (showNoVailableAdDialog)
            {
                OnClickNoAvailableVideo();
            }
        }
    }

    /// <summary>
    /// 没有广告可看的处理
    /// </summary>
    public void OnClickNoAvailableVideo()
    {
        //提示提示框中处理
        InfoWindowsCtrl.AddInfo(this.gameObject, "No Ad Available \nPLEASE CHECK YOUR INTERNET CONNECTION.", string.Empty, true, string.Empty);
    }
    //看完广告后的回调
    public override void OnRewardAdCompleted()
    {
        //广告查看完毕后的回调，可以用Action来代替，推荐使用Action
        if (finishWatchAdAction != null)
        {
            // DailyBonusControl assigns finishWatchAdAction, so this call is what grants its ad
            // reward.
            finishWatchAdAction();
        }
        if (finishWatchAdActionButton != null)
        {
            finishWatchAdActionButton(this);
        }
    }
}
