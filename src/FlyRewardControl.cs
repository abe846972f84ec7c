using UnityEngine;

/// <summary>
/// Holds the dialog in which FlyRewardsDemo announces the fly reward.
/// </summary>
public class FlyRewardControl : MonoBehaviour
{
    public DialogPanel dialogPanel_FlyReward;
}
