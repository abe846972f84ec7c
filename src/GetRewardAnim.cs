using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

/// <summary>
/// Reward pop-up: grows its object from nothing over animTime, then calls OnComplet when one is set.
/// It plays on PlayAnim and whenever its object is enabled.
/// </summary>
public class GetRewardAnim : MonoBehaviour
{
    public float animTime = 1f;
    public UnityAction OnComplet;

    void OnEnable()
    {
        PlayAnim();
    }

    public void PlayAnim()
    {
        if (!gameObject.activeSelf)
        {
            // Showing the object raises OnEnable, which plays the animation.
            gameObject.SetActive(true);
            return;
        }
        transform.localScale = Vector3.zero;
        // Unscaled, like the DelayedCall(animTime) the callers wait with.
        transform.DOScale(1, animTime).SetUpdate(true).OnComplete(delegate
        {
            if (OnComplet != null)
                OnComplet();
        });
    }
}
