/*
 * These tests drive the example only through Program.Execute with typed commands, then check the
 * objects, PlayerPrefs and lines printed by the stubs. The constructor redirects Console to a
 * StringWriter, clears the prefs and restarts at the main menu. xUnit builds a new instance for
 * each test, so each test starts from an empty state. Parallel runs are turned off because Engine,
 * PlayerPrefs, Time and Console are static and shared. Expected numbers follow from the stub's
 * fixed 0.02 s frame.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example from empty PlayerPrefs and drives it with the typed commands.
/// </summary>
public class GameTests
{
    /// <summary>
    /// This collects everything printed during the test, including the stub lines for ads, sounds
    /// and URLs that Printed counts.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Output is redirected before Start, so the load message of the first scene is captured
        // too.
        Console.SetOut(output);
        // Prefs are cleared before Start because the main menu writes its first-run defaults while
        // the scene is built.
        Engine.Prefs.Clear();
        Program.Start();
    }

    static void Run(params string[] commands)
    {
        foreach (var command in commands) Program.Execute(command);
    }

    /// <summary>
    /// Unlike GameObject.Find, this also finds inactive objects, which lets tests check hidden
    /// panels. It throws InvalidOperationException when no object has the name.
    /// </summary>
    static GameObject Named(string name) => Engine.Objects.First(o => o.name == name);

    static T On<T>(string name) => Named(name).GetComponent<T>();

    /// <summary>
    /// The Multiline option lets ^ match at every line start, and Regex.Escape makes characters
    /// such as '.' or '(' literal. The result is the number of output lines that begin with the
    /// text.
    /// </summary>
    int Printed(string line) => Regex.Matches(output.ToString(), "^" + Regex.Escape(line), RegexOptions.Multiline).Count;

    /// <summary>
    /// "click StartGame" loads S1_CityToy at the end of the first frame. The escape held in the
    /// next frame then loads S0_SelectLevel.
    /// </summary>
    static void ToSelectLevel() => Run("click StartGame", "frames 1", "escape", "frames 1");

    [Fact]
    public void MenuWritesDefaultsOnFirstRunOnlyAndStartsTheGame()
    {
        // Start runs no frame, so these defaults must have been written while the menu scene was
        // being built.
        Assert.Equal(1f, PlayerPrefs.GetFloat("MusicValue"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("SoundValue"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentPlayerPlane"));
        // Changing a pref and coming back checks that the menu shows the saved value instead of
        // writing the defaults again.
        PlayerPrefs.SetFloat("MusicValue", 0.3f);
        Run("click StartGame", "frames 1");
        Assert.Equal("S1_CityToy", Application.loadedLevelName);
        Run("click MainMenu", "frames 1");
        Assert.Equal(0.3f, On<Slider>("Slider_Music").value);
    }

    [Fact]
    public void SettingsYesCommitsTheSlidersAndNoPutsThemBack()
    {
        Run("click Settings", "slider Slider_Music 0.4", "slider Slider_Sound 0.5", "click Yes");
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("MusicValue"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("SoundValue"));
        Assert.True(Named("Panel_MainMenu").activeSelf);
        Assert.False(Named("Panel_Settings").activeSelf);
        // Yes in the settings panel commits the values and must not quit, unlike Yes in the quit
        // dialog.
        Assert.False(Engine.QuitRequested);
        // One frame is enough for the audio volume to follow the slider, before anything is
        // committed.
        Run("click Settings", "slider Slider_Music 0.1", "slider Slider_Sound 0.2", "frames 1");
        Assert.Equal(0.1f, On<AudioSource>("MainMenu").volume);
        Run("click No");
        Assert.Equal(0.4f, On<Slider>("Slider_Music").value);
        Assert.Equal(0.5f, On<Slider>("Slider_Sound").value);
        // No restores both the sliders and the volume from the committed 0.4 and 0.5.
        Assert.Equal(0.4f, On<AudioSource>("MainMenu").volume);
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("MusicValue"));
    }

    [Fact]
    public void MusicAndSoundButtonsAndSlidersSetTheFlags()
    {
        // Clicking MusicOn turns music off: the flag becomes 0, the slider 0 and the audio
        // disabled, and the MusicOff button is shown.
        Run("frames 1", "click MusicOn", "frames 1");
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.Equal(0f, On<Slider>("Slider_Music").value);
        Assert.False(On<AudioSource>("MainMenu").enabled);
        Assert.True(Named("Btn_MusicOff").activeSelf);
        Run("click MusicOff", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Equal(1f, On<Slider>("Slider_Music").value);
        Assert.True(On<AudioSource>("MainMenu").enabled);
        // Raising the slider above 0 after MusicOn enables the audio again.
        Run("click MusicOn", "slider Slider_Music 0.5", "frames 1");
        Assert.True(On<AudioSource>("MainMenu").enabled);
        // The sound flag and the SoundOff button follow the slider: 0 sets the flag to 0, and 0.7
        // sets it back to 1.
        Run("slider Slider_Sound 0", "frames 1");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.True(Named("Btn_SoundOff").activeSelf);
        Run("slider Slider_Sound 0.7", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.False(Named("Btn_SoundOff").activeSelf);
    }

    [Fact]
    public void EscapeOpensTheQuitDialogNoClosesItWithAnAdAndYesQuits()
    {
        Run("escape", "frames 1");
        Assert.True(Named("Panel_Quit").activeSelf);
        Assert.False(Named("Panel_MainMenu").activeSelf);
        Run("click No");
        Assert.False(Named("Panel_Quit").activeSelf);
        // The stub loads an interstitial the moment it is requested, so one No gives exactly one
        // request and one show.
        Assert.Equal(1, Printed("AdMob: interstitial requested"));
        Assert.Equal(1, Printed("AdMob: interstitial shown"));
        // Escape still opens the quit dialog while the settings panel is up. Yes there reaches
        // Application.Quit.
        Run("click Settings", "escape", "frames 1", "click Yes");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void StoreLinksOpenTheirAddresses()
    {
        Run("click MoreGames", "click RateUs", "click HeavyTrafficRacer", "click ConvoyStrikeBazooka", "click DeathRace");
        // Splitting on '\n' alone may leave '\r' at the ends. That does not change the count,
        // which shows the five buttons open five different store addresses.
        var urls = output.ToString().Split('\n').Where(l => l.StartsWith("OpenURL: https://play.google.com/store/apps/"));
        Assert.Equal(5, urls.Distinct().Count());
    }

    [Fact]
    public void SelectSceneShowsCoinsKeepsThePlaneAndMovesIt()
    {
        PlayerPrefs.SetInt("TotalCoins", 250);
        ToSelectLevel();
        Assert.Equal("250", On<Text>("Text_TotalCoins").text);
        // Choosing Airplane3 and starting saves plane 3. Escape in the city then brings back the
        // select scene, where the scrollbar shows 0.66.
        Run("click Button_Airplane3", "click Button_StartGame", "frames 1");
        Assert.Equal("S1_CityToy", Application.loadedLevelName);
        Run("escape", "frames 1");
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentPlayerPlane"));
        Assert.Equal(0.66f, On<Scrollbar>("Scrollbar").value);
        // The plane starts at x 0. Ten frames reach 3 and four frames back reach 1.8, which fits
        // 0.3 per frame, that is 15 per second at 0.02 s.
        Run("click Button_NextPlane", "frames 10");
        Assert.Equal(3f, Named("Plane").transform.position.x, 3);
        Run("click Button_PrevPlane", "frames 4");
        Assert.Equal(1.8f, Named("Plane").transform.position.x, 3);
        Run("click Button_Back", "frames 1");
        Assert.Equal("S0_MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void BackdropScrollsAlongXAndLoops()
    {
        ToSelectLevel();
        Run("frames 1");
        // One frame moved the backdrop from 1000 to 999.4, a step of 0.6.
        Assert.Equal(999.4f, Named("Backdrop").transform.position.x, 3);
        // One 0.6 step takes -2999.9 to -3000.5, and the backdrop is then put back at 1000.
        Named("Backdrop").transform.position = new Vector3(-2999.9f, 0, 0);
        Run("frames 1");
        Assert.Equal(1000f, Named("Backdrop").transform.position.x);
    }

    [Fact]
    public void SilverAndGoldCoinsCountOthersDoNot()
    {
        PlayerPrefs.SetInt("TotalCoins", 5);
        // 101 is silver plus gold, with gold worth 100 as the game-over test shows. Copper adds
        // nothing, and the saved total becomes 5 + 101 = 106.
        Run("click StartGame", "frames 1", "coin CoinSilver", "coin CoinGold", "coin CoinCopper");
        Assert.Equal("101", On<Text>("Text_Coins").text);
        Assert.Equal(106, PlayerPrefs.GetInt("TotalCoins"));
    }

    [Fact]
    public void PauseResumeRestartAndMainMenu()
    {
        // The music slider is set to 0 first, so the GameController's audio stays off after
        // resuming. "frames 2" lets the city run its Start and Updates before the pause.
        Run("slider Slider_Music 0", "frames 1", "click StartGame", "frames 2", "click Pause", "frames 1");
        Assert.True(Named("Panel_Pause").activeSelf);
        Assert.False(Named("Panel_Top").activeSelf);
        // A timeScale of 0 makes the stub's deltaTime 0 while the game is paused.
        Assert.Equal(0, Time.timeScale);
        Assert.False(On<AudioListener>("MainCamera").enabled);
        Assert.False(On<AudioSource>("Vehicle").enabled);
        Run("click Resume");
        Assert.False(Named("Panel_Pause").activeSelf);
        Assert.True(Named("Panel_Top").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.True(On<AudioListener>("MainCamera").enabled);
        Assert.True(On<AudioSource>("Vehicle").enabled);
        Assert.False(On<AudioSource>("GameController").enabled);
        Run("coin CoinGold", "click Restart", "frames 1");
        // Restart reloads build index 2 with the coin count back at "0".
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal("0", On<Text>("Text_Coins").text);
        // MainMenu restores timeScale at once. The scene only changes at the end of the next
        // frame, because LoadLevel only marks it pending.
        Run("click Pause", "click MainMenu");
        Assert.Equal(1, Time.timeScale);
        Run("frames 1");
        Assert.Equal("S0_MainMenu", Application.loadedLevelName);
        // Escape while paused goes to the select scene and also restores timeScale.
        Run("click StartGame", "frames 1", "click Pause", "escape", "frames 1");
        Assert.Equal("S0_SelectLevel", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void GameOverCopiesTheHudOnceThePlayerIsGone()
    {
        Run("click StartGame", "frames 2", "coin CoinGold");
        // The HUD texts are set by hand, to show that game over copies whatever they show.
        On<Text>("Text_Distance").text = "42";
        On<Text>("Text_Cars").text = "3";
        Assert.False(Named("Panel_GameOver").activeSelf);
        // Deactivating the player is enough: the game-over panel replaces the top panel on the
        // next frame.
        Run("crash", "frames 1");
        Assert.True(Named("Panel_GameOver").activeSelf);
        Assert.False(Named("Panel_Top").activeSelf);
        Assert.Equal("100", On<Text>("Text_GOCoins").text);
        Assert.Equal("42", On<Text>("Text_GODistance").text);
        Assert.Equal("3", On<Text>("Text_NumberHit").text);
        Run("escape", "frames 1");
        Assert.Equal("S0_SelectLevel", Application.loadedLevelName);
    }

    [Fact]
    public void CityAudioFollowsTheSavedSettings()
    {
        // A sound setting of 0 disables the vehicle's audio but not the GameController's.
        Run("slider Slider_Sound 0", "frames 1", "click StartGame", "frames 1");
        Assert.True(On<AudioSource>("GameController").enabled);
        Assert.False(On<AudioSource>("Vehicle").enabled);
        Run("click MainMenu", "frames 1", "click Settings", "slider Slider_Music 0.4", "slider Slider_Sound 0.6",
            "click Yes", "frames 1", "click StartGame", "frames 1");
        Assert.True(On<AudioSource>("GameController").enabled);
        // The music volume goes to the GameController's audio and the sound volume to the
        // vehicle's.
        Assert.Equal(0.4f, On<AudioSource>("GameController").volume);
        Assert.Equal(0.6f, On<AudioSource>("Vehicle").volume);
    }

    [Fact]
    public void RoadSegmentsRecycleAndTheStreetLightsComeOn()
    {
        Run("click StartGame", "frames 2");
        Assert.False(Named("StreetLightsCentreLine_1").activeSelf);
        // Moving the player to z 150 turns the street lights on. At z 151, Road_1 moves from 0 to
        // 540, ahead of Road_2 at 270.
        Run("player 0 150", "frames 1");
        Assert.True(Named("StreetLightsCentreLine_1").activeSelf);
        Assert.Equal(0f, Named("Road_1").transform.position.z);
        Run("player 0 151", "frames 1");
        Assert.Equal(540f, Named("Road_1").transform.position.z);
        Assert.Equal(270f, Named("Road_2").transform.position.z);
    }

    [Fact]
    public void TrafficMovesAndHornsNearThePlayersRight()
    {
        Run("click StartGame", "frames 2");
        // Two frames moved the vehicle from z 30 to 30.06, that is 0.03 per frame.
        Assert.Equal(30.06f, Named("Vehicle").transform.position.z, 3);
        Assert.Equal(0, Printed("Sound: Vehicle plays Horn"));
        // With the player at (0, 21), the horn plays once within three frames. The moves that
        // follow add no further horn.
        Run("player 0 21", "frames 3");
        Assert.Equal(1, Printed("Sound: Vehicle plays Horn"));
        Run("player -1 21", "frames 1", "player 0 100", "frames 1");
        Assert.Equal(1, Printed("Sound: Vehicle plays Horn"));
    }

    [Fact]
    public void BannerShowsAtStartAndInterstitialsFollowTheVersion()
    {
        Run("frames 1");
        // The banner is created and shown once during the first frame of the menu.
        Assert.Equal(1, Printed("AdMob: banner ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX created"));
        Assert.Equal(1, Printed("AdMob: banner shown"));
        // The flag is set on this scene's Ads component only. The new Ads components built with
        // later scenes show interstitials again, two in all.
        On<Ads>("AdsGameObject").IsFreeVersion = false;
        Run("escape", "frames 1", "click No");
        Assert.Equal(0, Printed("AdMob: interstitial requested"));
        Run("click StartGame", "frames 1", "click MainMenu", "frames 1", "escape", "frames 1", "click No");
        Assert.Equal(2, Printed("AdMob: interstitial shown"));
    }
}
