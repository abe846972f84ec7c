using UnityEngine;

/// <summary>
/// The garage's top bar: its daily and first-purchase buttons toggle their panels.
/// </summary>
public class TopBarW : MonoBehaviour
{
    public DailyClick daily;
    public FirstPurchaseClick firstPurchase;

    public void OnDailyClick()
    {
        daily.dailyClick();
    }

    public void OnFirstPuechaseClick()
    {
        firstPurchase.FirstPurchase_Click();
    }
}
