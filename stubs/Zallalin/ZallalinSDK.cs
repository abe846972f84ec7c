// Stand-in for the Zallalin ad/billing SDK: billing answers unpaid (only a test's own call completes a
// purchase), a rewarded ad is ready unless a test takes it away, banners and interstitials do nothing.
using UnityEngine;

public class ZallalinSDK
{
    public enum InterstitialAdsType
    {
        InterstitialHeyzapAds,
        InterstitialHouseAd
    }

    static ZallalinSDK instance = new ZallalinSDK();
    // Tests: false takes the rewarded ad away.
    public static bool adAvailable = true;
    static int purchaseCount;

    static ZallalinSDK()
    {
        EngineLoop.OnReset += () => { adAvailable = true; purchaseCount = 0; };
    }

    public static ZallalinSDK Instance()
    {
        return instance;
    }

    public void BillItem(ZallalinComponent target, string itemKey)
    {
        Debug.Log("ZallalinSDK: bill " + itemKey + ": not paid");
    }

    // Tests only: the purchase of itemKey for target succeeds.
    public static void TestCompletePurchase(ZallalinComponent target, string itemKey)
    {
        purchaseCount++;
        target.BuySucceeded();
        if (Unibiller.onPurchaseCompleteEvent != null)
            Unibiller.onPurchaseCompleteEvent(new PurchaseEvent(itemKey));
    }

    public int TotalPurchaseCount()
    {
        return purchaseCount;
    }

    public bool IsRewardAdReady()
    {
        return adAvailable;
    }

    public void WatchRewardAd(ZallalinComponent target)
    {
        if (!adAvailable)
            return;
        Debug.Log("ZallalinSDK: rewarded ad watched");
        target.OnRewardAdCompleted();
    }

    public void change_priority(int priority)
    {
    }

    public void ShowInterstitialAds(InterstitialAdsType type)
    {
    }

    public void HideBannerAd()
    {
    }
}
