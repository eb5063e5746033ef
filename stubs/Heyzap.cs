// Stand-in for the Heyzap ads SDK, an ad service: it shows no ads, it prints what it is asked to do.
using System;

public static class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 0;

    public static void start(string publisherId, int flags) => Console.WriteLine("Heyzap: started");
}

public static class HZInterstitialAd
{
    public static void show() => Console.WriteLine("Heyzap: interstitial shown");
}
