/*
 * Drives the main menu scene's panels and settings buttons. Awake caches the panels and the on/off
 * button pairs by tag, shows only the main menu panel, and sets each button pair and the music
 * source from the saved Music and Sound flags in PlayerPrefs. UI buttons call FncBtnPress with a
 * name string, which swaps panels, toggles and saves flags, loads the game scene, opens store
 * pages or quits. Update opens the quit panel on Escape.
 */
using UnityEngine;

public class ButtonPress : MonoBehaviour
{
    private Ads _ads;
    //Main Menu
    GameObject Panel_MainMenu;
    GameObject Panel_Quit;
    GameObject Panel_Settings;
    //Music Buttons
    GameObject Btn_MusicOn;
    GameObject Btn_MusicOff;
    //Sound Buttons
    GameObject Btn_SoundOn;
    GameObject Btn_SoundOff;
    void Awake()
    {
        // Tag lookups only find active objects, so every panel and button must be active when the
        // scene loads. The SetActive calls below hide them only after all references are cached.
        _ads = GameObject.FindGameObjectWithTag("AdsGameObject").GetComponent<Ads>();
        Panel_MainMenu = GameObject.FindGameObjectWithTag("MainMenu");
        Panel_Settings = GameObject.FindGameObjectWithTag("Settings");
        Panel_Quit = GameObject.FindGameObjectWithTag("Quit");
        Btn_MusicOn = GameObject.FindGameObjectWithTag("MusicOn");
        Btn_MusicOff = GameObject.FindGameObjectWithTag("MusicOff");
        Btn_SoundOn = GameObject.FindGameObjectWithTag("SoundOn");
        Btn_SoundOff = GameObject.FindGameObjectWithTag("SoundOff");
        Panel_MainMenu.SetActive(true);
        Panel_Settings.SetActive(false);
        Panel_Quit.SetActive(false);
        // The buttons and the music source follow the saved flags. A flag that was never saved
        // counts as on.
        Btn_MusicOn.SetActive(PlayerPrefs.GetInt("Music", 1) == 1);
        Btn_MusicOff.SetActive(PlayerPrefs.GetInt("Music", 1) == 0);
        Btn_SoundOn.SetActive(PlayerPrefs.GetInt("Sound", 1) == 1);
        Btn_SoundOff.SetActive(PlayerPrefs.GetInt("Sound", 1) == 0);
        gameObject.GetComponent<AudioSource>().enabled = PlayerPrefs.GetInt("Music", 1) == 1;
    }
    /// <summary>
    /// Requests an interstitial only when the ad component reports the free version; otherwise
    /// nothing is requested.
    /// </summary>
    public void ShowInterstitialAds()
    {
        if (_ads.IsFreeVersion)
        {
            _ads.RequestInterstitialAd();
        }
    }
    void Start()
    {
        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("Main Menu");
        }
        // Heyzap is started only when the loaded scene is the main menu.
        if (Application.loadedLevelName == "S0_MainMenu")
        {
            HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        }
    }
    void Update()
    {
        // GetKey is true on every frame the key is held, so the quit panel is reasserted on each
        // of those frames.
        if (Application.loadedLevelName == "S0_MainMenu" && Input.GetKey(KeyCode.Escape))
        {
            Panel_MainMenu.SetActive(false);
            Panel_Settings.SetActive(false);
            Panel_Quit.SetActive(true);
        }
    }
    /// <summary>
    /// Dispatches on the string passed by the button's click handler, and a name matching no case
    /// does nothing. Each toggle pair works as a swap. The On button is the one visible while the
    /// setting is on, so pressing it saves 0, hides itself and shows the Off button; Off does the
    /// reverse and saves 1.
    /// </summary>
    public void FncBtnPress(string btnName)
    {
        switch (btnName)
        {
            case "StartGame":
                Application.LoadLevel("S1_CityToy");
                break;
            case "Settings":
                HZInterstitialAd.show(); // Show Interstitial Ads
                Panel_MainMenu.SetActive(false);
                Panel_Settings.SetActive(true);
                break;
            case "SoundOn":
                PlayerPrefs.SetInt("Sound", 0);
                Btn_SoundOn.SetActive(false);
                Btn_SoundOff.SetActive(true);
                break;
            case "SoundOff":
                PlayerPrefs.SetInt("Sound", 1);
                Btn_SoundOn.SetActive(true);
                Btn_SoundOff.SetActive(false);
                break;
            case "MusicOn":
                PlayerPrefs.SetInt("Music", 0);
                Btn_MusicOn.SetActive(false);
                Btn_MusicOff.SetActive(true);
                // Music is switched by enabling or disabling the AudioSource on this object, the
                // same way Awake applies the saved flag.
                gameObject.GetComponent<AudioSource>().enabled = false;
                break;
            case "MusicOff":
                PlayerPrefs.SetInt("Music", 1);
                Btn_MusicOn.SetActive(true);
                Btn_MusicOff.SetActive(false);
                gameObject.GetComponent<AudioSource>().enabled = true;
                break;
            case "MoreGames":
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
                break;
            case "Yes":
                // GameObject.Find only returns active objects, so these checks tell which dialog
                // is open. The quit panel is tested first, and if neither panel is open, Yes does
                // nothing.
                if (GameObject.Find("Panel_Quit"))
                {
                    Application.Quit();
                }
                else if (GameObject.Find("Panel_Settings"))
                {
                    HZInterstitialAd.show(); // Show Interstitial Ads
                    Panel_MainMenu.SetActive(true);
                    Panel_Settings.SetActive(false);
                }
                break;
            case "No":
                if (GameObject.Find("Panel_Quit"))
                {
                    // Leaving the quit dialog goes through the free-version check, while leaving
                    // Settings shows a Heyzap interstitial directly.
                    ShowInterstitialAds();
                    Panel_MainMenu.SetActive(true);
                    Panel_Quit.SetActive(false);
                }
                else if (GameObject.Find("Panel_Settings"))
                {
                    HZInterstitialAd.show(); // Show Interstitial Ads
                    Panel_MainMenu.SetActive(true);
                    Panel_Settings.SetActive(false);
                }
                break;
            case "RateUs":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.alranor.wingoffire.glorious.flight.chase.racer");
                break;

            #region OtherGames
            case "HeavyTrafficRacer":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.alranor.heavy.traffic.racer.asphalt.rivals");
                break;
            case "ConvoyStrikeBazooka":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.alranor.convoy.strike.bazooka.battle");
                break;
            case "DeathRace":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.zaldenex.death.race.kill.strike.rivals");
                break;
            #endregion
        }
    }
}
