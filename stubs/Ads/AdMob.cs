// Stand-in for the AdMob ads plugin: banners and interstitials show nothing; the requests are
// printed.
using System;

public static class AdMob
{
    public static void createBanner(AdMobBanner bannerType, AdMobLocation placement)
    {
        Console.WriteLine("[AdMob] banner {0} at {1}: nothing shown", bannerType, placement);
    }

    public static void requestInterstital(string androidUnitId, string iOSUnitId)
    {
        Console.WriteLine("[AdMob] interstitial {0} / {1}: nothing shown", androidUnitId, iOSUnitId);
    }
}

public enum AdMobBanner
{
    BANNER,
    MEDIUM_RECT
}

public enum AdMobLocation
{
    BOTTOM_CENTER
}
