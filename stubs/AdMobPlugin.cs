// Stand-in for the AdMob plugin, an ad service: it shows no ads, it prints what it is asked to do.
// An interstitial asked for loads at once.
using System;
using UnityEngine;

public class AdMobPlugin : MonoBehaviour
{
    public enum AdSize { Banner }

    public static event Action InterstitialLoaded;

    public void CreateBanner(string bannerId, AdSize size, bool top, string interstitialId, bool test) =>
        Console.WriteLine("AdMob: banner " + bannerId + " created");

    public void RequestAd() => Console.WriteLine("AdMob: banner ad requested");

    public void ShowBanner() => Console.WriteLine("AdMob: banner shown");

    public void RequestInterstitial()
    {
        Console.WriteLine("AdMob: interstitial requested");
        InterstitialLoaded?.Invoke();
    }

    public void ShowInterstitial() => Console.WriteLine("AdMob: interstitial shown");
}
