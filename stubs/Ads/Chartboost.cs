// Stand-in for the Chartboost ads plugin: interstitials and the more-apps page show nothing; the
// requests are printed.
using System;

public static class Chartboost
{
    public static void cacheInterstitial(string location)
    {
        Console.WriteLine("[Chartboost] cache interstitial {0}: nothing shown", location ?? "(default)");
    }

    public static void showMoreApps()
    {
        Console.WriteLine("[Chartboost] more apps: nothing shown");
    }
}
