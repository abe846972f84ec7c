// Stand-in for the Zallalin SDK's ZallalinComponent: the base of scripts that buy items or watch ads.
using UnityEngine;

public class ZallalinComponent : MonoBehaviour
{
    public virtual void BuySucceeded()
    {
    }

    public virtual void OnRewardAdCompleted()
    {
    }
}
