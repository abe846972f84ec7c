// Stand-in for the Zallalin SDK's HeyzapAdsManager: banners do nothing.
public class HeyzapAdsManager
{
    static HeyzapAdsManager instance = new HeyzapAdsManager();

    public static HeyzapAdsManager Instance()
    {
        return instance;
    }

    public void ShowBannerAd()
    {
    }
}
