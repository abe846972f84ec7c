/*
 * Keeps one persistent instance that decides when the first-purchase offer shows and grants its
 * reward tip once. One second after a completed purchase, it runs a check. If the PlayerPrefs
 * reward flag is unset and the SDK reports any purchase, the tip panel is pushed half a second
 * later and the flag is set. The check also refreshes every FirstPurchaseCheckButton. Closing the
 * tip runs actionAfterFirstRewardTip.
 */
using UnityEngine;
using DG.Tweening;
using System;
using eeGames.Widget;
using UnityEngine.Events;
public class FirstPurchaseSingleton : MonoBehaviour
{
    private static FirstPurchaseSingleton _instance = null;
    public static FirstPurchaseSingleton instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Stored as 1 or 0 under the key "FirstPurchaseReward"; any stored value other than 1 reads as
    /// false.
    /// </summary>
    public bool FirstPurchaseReward
    {
        get
        {
            return PlayerPrefs.GetInt("FirstPurchaseReward", 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("FirstPurchaseReward", value ? 1 : 0);
        }
    }

    public UnityEvent firstShowAction = new UnityEvent();
    public int requireLevelCount = 3;
    public Action actionAfterFirstRewardTip;

    [ContextMenu("CheckButtonState")]
    public bool CheckButtonState()
    {
        // Example: with requireLevelCount 3, two played levels give false. Three or more give true
        // unless the reward flag is already set.
        var backState = false;
        if (WelbeVel.Rateme.RatemeLevelHandler.PlayedLevelCount() < requireLevelCount)
        {
            backState = false;
        }
        else
        {
            backState = true;
        }

        if (backState && FirstPurchaseReward)
        {
            backState = false;
        }

        Debug.Log(GetType().ToString() + " --> Check State : " + backState);
        return backState;
    }


    public void Awake()
    {
        // A later copy destroys its own game object at once, so only the first instance subscribes
        // to purchase events.
        if (_instance)
            DestroyImmediate(gameObject);
        else
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
            Unibiller.onPurchaseCompleteEvent += onPurchased;
        }
    }

    void onPurchased(PurchaseEvent e)
    {
        DOVirtual.DelayedCall(1, () =>
        {
            CheckCheckFirstShowAction();
        });
    }

    public void CheckCheckFirstShowAction()
    {
        if (!FirstPurchaseReward)
        {
            if (ZallalinSDK.Instance().TotalPurchaseCount() != 0)
            {
                GetFirstPurchaseReward();
            }
        }
        FirstPurchaseCheckButton.CheckAllButtonState();
    }


    public void GetFirstPurchaseReward()
    {
        DOVirtual.DelayedCall(0.5f, () =>
        {
            ShowFirstPurchaseRewardTip();
        });
    }

    void ShowFirstPurchaseRewardTip()
    {

        // The flag is set before the panel opens, so later checks do not grant the reward again.
        FirstPurchaseReward = true;

        WidgetManager.Instance.Push(WidgetName.FirstPurchaseTipPanel, true, true, false, false);
        FirstPurchaseTipW tip = WidgetManager.Instance.GetWidget(WidgetName.FirstPurchaseTipPanel) as FirstPurchaseTipW;
        tip.OnHide.AddListener(CheckAfterRewardTipAction);
        if (firstShowAction != null)
            firstShowAction.Invoke();
    }

    void CheckAfterRewardTipAction()
    {
        if (actionAfterFirstRewardTip != null)
            actionAfterFirstRewardTip();
    }

}
