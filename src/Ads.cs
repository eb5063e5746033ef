/*
 * Shows AdMob ads through the AdMobPlugin on the same object: a banner at start, and an
 * interstitial once RequestInterstitialAd is called and the plugin raises InterstitialLoaded.
 */
using UnityEngine;
public class Ads: MonoBehaviour
{
    private const string AD_BANNER="ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    private const string AD_INTERSTITIAL="ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";
    public AdMobPlugin adMob;
	public bool IsFreeVersion=true;
    void Awake() {
        // Set in Awake so that Start can use it.
        adMob = GetComponent<AdMobPlugin>();
    }

    // Use this for initialization
    void Start ()
    {
        adMob.CreateBanner(AD_BANNER, AdMobPlugin.AdSize.Banner, true, AD_INTERSTITIAL, false);
        adMob.RequestAd();
        adMob.ShowBanner();
    }
    void Update() {

    }

    public void RequestInterstitialAd() {
        adMob.RequestInterstitial();
    }
    void OnEnable()
    {
        AdMobPlugin.InterstitialLoaded += HandleInterstitialAd;
    }

    void OnDisable()
    {

        // The event is static, so the handler is removed to keep it from reaching a disabled
        // instance.
        AdMobPlugin.InterstitialLoaded -= HandleInterstitialAd;
    }

    public void HandleInterstitialAd()
    {
        adMob.ShowInterstitial();
    }
}
