// Stand-in for the Tapjoy offers plugin: the offer wall and full-screen ads show nothing and earn
// nothing; the requests are printed. TapjoyEvent is the plugin's event object, only named by the
// game's ITapjoyEvent.
using System;

public static class TapjoyPlugin
{
    public static void ShowOffers()
    {
        Console.WriteLine("[Tapjoy] offers: nothing shown, nothing earned");
    }

    public static void GetFullScreenAd()
    {
        Console.WriteLine("[Tapjoy] full-screen ad: nothing shown, nothing earned");
    }
}

public class TapjoyEvent
{
}
