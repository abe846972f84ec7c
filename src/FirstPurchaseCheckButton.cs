/*
 * Shows or hides its own game object by asking FirstPurchaseSingleton whether the first-purchase
 * offer is available. CheckAllButtonState repeats that check for each active instance found in the
 * scene.
 */
using UnityEngine;
using DG.Tweening;
public class FirstPurchaseCheckButton : MonoBehaviour
{
    void Start()
    {
        DOVirtual.DelayedCall(0.5f, () =>
        {
            CheckButtonState();
        });
    }
    public bool CheckButtonState()
    {
        var state = FirstPurchaseSingleton.instance.CheckButtonState();
        gameObject.SetActive(state);
        return state;
    }
    public static void CheckAllButtonState()
    {
        var buttons = UnityEngine.Object.FindObjectsOfType<FirstPurchaseCheckButton>();
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].CheckButtonState();
        }
    }
}
