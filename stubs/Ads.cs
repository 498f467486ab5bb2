// Stand-ins for the ad networks the menu calls: no video is ever available, the rest logs.
using UnityEngine;

public class MyVideoAdManager
{
    public static bool isAdAvailable() => false;
}

public class MyPopupAdsManager
{
    public static void showInterstitial() => Debug.Log("MyPopupAdsManager showInterstitial");
}

public class MyAdmobManager
{
    public static void showTopBanner(bool show) => Debug.Log("MyAdmobManager showTopBanner " + show);
}

public class MyChartboostManager
{
    static bool cached;
    public static bool hasCachedMoreApps() => cached;
    public static void cacheMoreApps()
    {
        Debug.Log("MyChartboostManager cacheMoreApps");
        cached = true;
    }
}
