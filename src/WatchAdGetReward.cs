using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Lets watchAdButton play the rewarded ad; a watched ad raises OnReward (the panel's doubled reward).
/// </summary>
public class WatchAdGetReward : MonoBehaviour
{
    public RewardWatchAdButtonItem watchAdButton;
    public UnityEvent OnReward = new UnityEvent();

    void Start()
    {
        watchAdButton.availableActionButton = delegate (RewardWatchAdButtonItem button)
        {
            ZallalinSDK.Instance().WatchRewardAd(button);
        };
        watchAdButton.finishWatchAdAction = OnReward.Invoke;
    }
}
