/*
 * Main menu controller with volume sliders. Awake caches the panels, button pairs and both
 * sliders, shows only the main menu, writes defaults on the first run and loads the saved volumes
 * into the sliders. Every frame, Update derives the Music and Sound flags from the sliders and
 * shows the matching buttons. FncBtnPress handles clicks: toggles zero a slider or restore its
 * saved value, Yes in Settings saves the slider values and No restores them, and other names load
 * the game, quit or open store pages.
 */
using UnityEngine;
using UnityEngine.UI;

public class GcMainMenu : MonoBehaviour 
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
    Slider Slider_Music;
    Slider Slider_Sound;
    void Awake()
    {
        // Tag lookups skip inactive objects, so the panels and buttons must start active; they are
        // hidden only after all of them are cached.
        _ads = GameObject.FindGameObjectWithTag("AdsGameObject").GetComponent<Ads>();
        Panel_MainMenu = GameObject.FindGameObjectWithTag("MainMenu");
        Panel_Settings = GameObject.FindGameObjectWithTag("Settings");
        Panel_Quit = GameObject.FindGameObjectWithTag("Quit");
        Btn_MusicOn = GameObject.FindGameObjectWithTag("MusicOn");
        Btn_MusicOff = GameObject.FindGameObjectWithTag("MusicOff");
        Btn_SoundOn = GameObject.FindGameObjectWithTag("SoundOn");
        Btn_SoundOff = GameObject.FindGameObjectWithTag("SoundOff");
        Slider_Music = GameObject.Find("Slider_Music").GetComponent<Slider>();
        Slider_Sound = GameObject.Find("Slider_Sound").GetComponent<Slider>();
        Panel_MainMenu.SetActive(true);
        Panel_Settings.SetActive(false);
        Panel_Quit.SetActive(false);
        // GetInt returns 0 for a missing key, so this branch runs only until FirstGameRun has been
        // saved once. Both volumes start at full and CurrentPlayerPlane at 1, which the level
        // select screen maps to scrollbar position 0.
        if (PlayerPrefs.GetInt("FirstGameRun") < 1)
        {
            PlayerPrefs.SetInt("FirstGameRun", 1);
            PlayerPrefs.SetFloat("MusicValue", 1.0f);
            PlayerPrefs.SetFloat("SoundValue", 1.0f);
            PlayerPrefs.SetInt("CurrentPlayerPlane", 1);

            Btn_MusicOn.SetActive(true);
            Btn_MusicOff.SetActive(false);
            Btn_SoundOn.SetActive(true);
            Btn_SoundOff.SetActive(false);
        }
        // On later runs these slider values decide the buttons, since Update derives the flags
        // from the sliders on the first frame.
        Slider_Music.value = PlayerPrefs.GetFloat("MusicValue");
        Slider_Sound.value = PlayerPrefs.GetFloat("SoundValue");
    }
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
        // Unlike ButtonPress, this starts Heyzap in whatever scene the script runs.
        HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);

    }
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            Panel_MainMenu.SetActive(false);
            Panel_Settings.SetActive(false);
            Panel_Quit.SetActive(true);
        }
        // Every frame, music volume follows the slider and the Music and Sound flags are
        // rewritten: 0 if the slider is 0, otherwise 1. The buttons then follow the flags, so they
        // always match the sliders by the next frame, and music that is on has its source enabled.
        gameObject.GetComponent<AudioSource>().volume = Slider_Music.value;
        // Example: dragging the music slider to 0 stores Music 0 and shows the off button, while
        // any value above 0, such as 0.2, stores 1.
        if (Slider_Music.value == 0)
        {
            PlayerPrefs.SetInt("Music", 0);
        }
        else { PlayerPrefs.SetInt("Music", 1); }
        if (Slider_Sound.value == 0)
        {
            PlayerPrefs.SetInt("Sound", 0);
        }
        else { PlayerPrefs.SetInt("Sound", 1); }

        if (PlayerPrefs.GetInt("Music") == 1)
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            Btn_MusicOn.SetActive(true);
            Btn_MusicOff.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Music") == 0)
        {
            Btn_MusicOn.SetActive(false);
            Btn_MusicOff.SetActive(true);
        }

        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            Btn_SoundOn.SetActive(true);
            Btn_SoundOff.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Sound") == 0)
        {
            Btn_SoundOn.SetActive(false);
            Btn_SoundOff.SetActive(true);
        }

    }

    public void FncBtnPress(string btnName)
    {
        switch (btnName)
        {
            case "StartGame":
                Application.LoadLevel("S1_CityToy");
                break;
            // The Settings panel edits the sliders directly, and their values are saved only when
            // Yes is pressed.
            case "Settings":
                HZInterstitialAd.show(); // Shows an ad if one is available.
                Panel_MainMenu.SetActive(false);
                Panel_Settings.SetActive(true);
                break;
            case "MusicOn":
                PlayerPrefs.SetInt("Music", 0);
                // Zeroing the slider keeps Update's derived flag at 0; otherwise the next frame
                // would set Music back to 1 from the slider.
                Slider_Music.value = 0;
                Btn_MusicOn.SetActive(false);
                Btn_MusicOff.SetActive(true);
                // The source is disabled as well as set to volume 0. Update enables it again
                // once the Music flag is back at 1.
                gameObject.GetComponent<AudioSource>().enabled = false;
                break;
            case "MusicOff":
                PlayerPrefs.SetInt("Music", 1);
                // Restores the last saved volume. If the saved MusicValue is 0, the next Update
                // derives Music 0 again and the off button comes back.
                Slider_Music.value = PlayerPrefs.GetFloat("MusicValue");
                Btn_MusicOn.SetActive(true);
                Btn_MusicOff.SetActive(false);
                gameObject.GetComponent<AudioSource>().enabled = true;
                break;
            case "SoundOn":
                PlayerPrefs.SetInt("Sound", 0);
                // Changes only the flag, slider and buttons, and no audio source is touched here.
                // The game scene applies Sound when it loads.
                Slider_Sound.value = 0;
                Btn_SoundOn.SetActive(false);
                Btn_SoundOff.SetActive(true);
                break;
            case "SoundOff":
                PlayerPrefs.SetInt("Sound", 1);
                Slider_Sound.value = PlayerPrefs.GetFloat("SoundValue");
                Btn_SoundOn.SetActive(true);
                Btn_SoundOff.SetActive(false);
                break;
            case "MoreGames":
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
                break;
            case "Yes":
                // Find returns only active objects, so this tells which dialog is open. Settings
                // is tested before Quit here, and Yes with neither panel open does nothing.
                if (GameObject.Find("Panel_Settings"))
                {
                    HZInterstitialAd.show(); // Shows an ad if one is available.
                    Panel_MainMenu.SetActive(true);
                    Panel_Settings.SetActive(false);
                    // The saved values become the volumes that No, the MusicOff and SoundOff
                    // buttons, and the game scene later read.
                    PlayerPrefs.SetFloat("MusicValue", Slider_Music.value);
                    PlayerPrefs.SetFloat("SoundValue", Slider_Sound.value);
                }
                else if (GameObject.Find("Panel_Quit"))
                {
                    Application.Quit();
                }
                break;
            case "No":
                if (GameObject.Find("Panel_Settings"))
                {
                    HZInterstitialAd.show(); // Shows an ad if one is available.
                    Panel_MainMenu.SetActive(true);
                    Panel_Settings.SetActive(false);
                    // Discards slider changes made since Settings opened, returning both sliders
                    // and the music volume to the saved values. Update then derives the flags from
                    // them again.
                    Slider_Music.value = PlayerPrefs.GetFloat("MusicValue");
                    Slider_Sound.value = PlayerPrefs.GetFloat("SoundValue");
                    gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicValue");
                }
                else if (GameObject.Find("Panel_Quit"))
                {
                    ShowInterstitialAds();
                    Panel_MainMenu.SetActive(true);
                    Panel_Quit.SetActive(false);
                }
                break;
            case "RateUs":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.alranor.wingsoffire.glorious.flight.chase.racer");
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
