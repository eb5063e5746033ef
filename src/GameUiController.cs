/*
 * Runs the in-game HUD and the pause and game-over panels. Awake resets the time scale, caches
 * panels and texts by name, hides pause and game over, and applies the saved Music and Sound flags
 * and volumes to the scene's audio sources. Pause freezes time and disables the listener and every
 * collected source after recording their states, which Resume restores. Update sends Escape to
 * level select and, once no Player-tagged object exists, shows game over with the HUD's coin,
 * distance and hit texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUiController : MonoBehaviour
{
    //Ad Call On Game Over
    private Ads _ads;
    //Panels
    GameObject Panel_Pause;
    GameObject Panel_GameOver;
    GameObject Panel_Top;
    //GameOver Panel Texts
    private Text Text_GOCoins;
    private Text Text_GODistance;
    //Main Panel Texts
    private Text Text_Coins;
    private Text Text_Distance;
    private Text Text_GOHits;
    private Text Text_CarsHit;
    //Sounds
    AudioSource[] AudioSources;
    bool[] AudioSourcesEnabled;
    void Awake()
    {
        // timeScale is global and survives scene loads, so a scene entered from a paused game
        // would otherwise stay frozen.
        Time.timeScale = 1;
        _ads = GameObject.FindGameObjectWithTag("AdsGameObject").GetComponent<Ads>();
        //Panels
        Panel_Pause = GameObject.Find("Panel_Pause");
        Panel_GameOver = GameObject.Find("Panel_GameOver");
        Panel_Top = GameObject.Find("Panel_Top");
        //Game Over Panel Texts
        Text_GOCoins = GameObject.Find("Text_GOCoins").GetComponent<Text>();
        Text_GODistance = GameObject.Find("Text_GODistance").GetComponent<Text>();
        Text_GOHits = GameObject.Find("Text_NumberHit").GetComponent<Text>();
        Text_CarsHit = GameObject.Find("Text_Cars").GetComponent<Text>();
        Text_Coins = GameObject.Find("Text_Coins").GetComponent<Text>();
        Text_Distance = GameObject.Find("Text_Distance").GetComponent<Text>();
        Panel_Pause.SetActive(false);
        Panel_GameOver.SetActive(false);
        // Collected once here. Audio sources created later are not affected by Pause, Resume or
        // the sound setting.
        AudioSources = FindObjectsOfType<AudioSource>();

        //Music
        if (PlayerPrefs.GetInt("Music") == 0)
        {

            gameObject.GetComponent<AudioSource>().enabled = false;

        }
        else if (PlayerPrefs.GetInt("Music") == 1)
        {
            gameObject.GetComponent<AudioSource>().enabled = true;

            // Uses the MusicValue saved from the menu slider; if it was never saved, GetFloat
            // returns 0.
            gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicValue");
        }
        //Sound: the sources not tagged GameController; the music source follows Music alone.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            for (int i = 0; i < AudioSources.Length; i++)
            {
                if (AudioSources[i].tag != "GameController")
                {
                    AudioSources[i].enabled = false;
                }
            }
        }
        else if (PlayerPrefs.GetInt("Sound") == 1)
        {
            for (int i = 0; i < AudioSources.Length; i++)
            {
                if (AudioSources[i].tag != "GameController")
                {
                    AudioSources[i].volume = PlayerPrefs.GetFloat("SoundValue");
                }
            }
        }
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
            GoogleAnalytics.instance.LogScreen("City Toy");
        }
    }
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            Time.timeScale = 1;
            Application.LoadLevel("S0_SelectLevel");
        }
        // While no object has the Player tag, this runs every frame and copies the HUD texts each
        // time, so the game-over figures match the last values shown.
        if (!GameObject.FindGameObjectWithTag("Player"))
        {
            Panel_GameOver.SetActive(true);
            Panel_Pause.SetActive(false);
            Panel_Top.SetActive(false);
            Text_GOCoins.text = Text_Coins.text;
            Text_GODistance.text = Text_Distance.text;
            Text_GOHits.text = Text_CarsHit.text;
        }
    }

    public void FncBtnPress(string btnName)
    {
        switch (btnName)
        {
            case "MainMenu":
                ShowInterstitialAds();
                Time.timeScale = 1;
                Application.LoadLevel("S0_MainMenu");
                break;
            case "Resume":
                Time.timeScale = 1;
                Panel_Top.SetActive(true);
                Panel_Pause.SetActive(false);
                // Re-enables the listener that Pause turned off, then gives each source the
                // enabled state it had at Pause, so sources muted by the sound setting stay muted.
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioListener>().enabled = true;
                for (int j = 0; j < AudioSources.Length; j++)
                {
                    AudioSources[j].enabled = AudioSourcesEnabled[j];
                }
                break;
            case "Restart":
                ShowInterstitialAds();
                Time.timeScale = 1;
                // Reloads the current scene by index, and Awake there resets time and audio again.
                Application.LoadLevel(Application.loadedLevel);
                break;
            case "Pause":
                HZInterstitialAd.show(); // Show Interstitial Ads
                Panel_Top.SetActive(false);
                Panel_Pause.SetActive(true);
                // Stops time-scaled movement and physics while the pause panel is shown.
                Time.timeScale = 0;
                // Disabling the listener silences all output. The collected sources are also
                // disabled so they stop playing; Resume gives each back the state kept here.
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioListener>().enabled = false;
                AudioSourcesEnabled = new bool[AudioSources.Length];
                for (int j = 0; j < AudioSources.Length; j++)
                {
                    AudioSourcesEnabled[j] = AudioSources[j].enabled;
                    AudioSources[j].enabled = false;
                }
                break;
        }
    }
}
