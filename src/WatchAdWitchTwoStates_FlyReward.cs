/*
 * Polls the SDK each frame for rewarded-ad readiness and shows availableObject or
 * noAvailableObject to match. A click plays the ad with this component as receiver when one is
 * ready, or raises onNoAvailable otherwise. OnRewardAdCompleted refreshes the state and raises
 * OnReward.
 */
using UnityEngine;
using UnityEngine.Events;
public class WatchAdWitchTwoStates_FlyReward : ZallalinComponent
{
    public bool adStateFlag;
    /// <summary>
    /// Holds the last applied state. Comparing against it limits the SetActive calls to frames
    /// where readiness flips.
    /// </summary>
    public bool preAdStateFalg = true;
    public GameObject availableObject;
    public GameObject noAvailableObject;
    [System.Serializable]
    public class WatchAdButton : UnityEvent
    {
    }
    public WatchAdButton onNoAvailable = new WatchAdButton();
    public WatchAdButton OnReward = new WatchAdButton();
    void Awake()
    {
        SetAdState();
    }
    void Update()
    {
        CheckVidwoAdPreloadState();
    }
    [ContextMenu("CheckVidwoAdPreloadState")]
    public void CheckVidwoAdPreloadState()
    {
        adStateFlag = ZallalinSDK.Instance().IsRewardAdReady();
        if (preAdStateFalg != adStateFlag)
            SetAdState();
    }
    [ContextMenu("SetAdState")]
    public void SetAdState()
    {
        if (availableObject != null)
            availableObject.SetActive(adStateFlag);
        if (noAvailableObject != null)
            noAvailableObject.SetActive(!adStateFlag);
        preAdStateFalg = adStateFlag;
    }
    public void OnClickWatchVideo()
    {
        // Uses the flag from the latest poll rather than asking the SDK again.
        if (adStateFlag)
        {
            ZallalinSDK.Instance().WatchRewardAd(this);
        }
        else
        {
            if (onNoAvailable != null)
                onNoAvailable.Invoke();
        }
    }
    override public void OnRewardAdCompleted()
    {
        CheckVidwoAdPreloadState();
        if (OnReward != null)
            OnReward.Invoke();
    }
}
