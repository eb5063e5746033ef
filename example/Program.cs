// The example plays the engine's part: it builds the objects of the three scenes (blank
// placeholders, no art), runs their frames and passes on the commands typed on standard input,
// one a line (see README.md). It holds no game logic of its own.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Setting the invariant culture makes Show's "0.##" formats print a dot as the decimal
        // mark. Number already parses with the invariant culture.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Start();
        string line;
        // The loop ends at the end of input, when ReadLine gives null, or once Application.Quit
        // has set QuitRequested.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Any failing command is printed and skipped, so one bad line does not end the
            // session. Examples are a missing word (IndexOutOfRangeException), a name that Find
            // does not match (NullReferenceException) or a bad number (FormatException).
            try { Execute(line); }
            catch (Exception e) { Console.WriteLine("Error: " + e.Message); }
        }
    }

    /// <summary>Starts the game as the engine does, with the first scene of the build.</summary>
    public static void Start()
    {
        // Scene indices follow this order, so Application.loadedLevel and LoadLevel(int) treat
        // S1_CityToy as 2.
        Engine.BuildScenes = new[] { "S0_MainMenu", "S0_SelectLevel", "S1_CityToy" };
        Engine.BuildScene = Build;
        // These resets let Start run again in the same process, as each test does. A pause may
        // leave timeScale at 0.
        Engine.QuitRequested = false;
        Time.timeScale = 1;
        Engine.Load(Engine.BuildScenes[0]);
    }

    public static void Execute(string line)
    {
        // Repeated spaces give no empty words. A blank line gives an empty array, whose
        // FirstOrDefault is null, so the null case ignores it.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null: break;
            case "click":
                // The handler depends on the loaded scene. The select-level handler takes the
                // Button found under the typed object name, while the menu and city handlers take
                // the word itself.
                if (Application.loadedLevelName == "S0_SelectLevel")
                    Handler<GcSelectLevel>().FncBtnPress(GameObject.Find(words[1]).GetComponent<Button>());
                else if (Application.loadedLevelName == "S0_MainMenu") Handler<GcMainMenu>().FncBtnPress(words[1]);
                else Handler<GameUiController>().FncBtnPress(words[1]);
                break;
            // The stub Slider is a plain field, so setting it runs no code. Only scripts that read
            // it in later frames react.
            case "slider": GameObject.Find(words[1]).GetComponent<Slider>().value = Number(words[2]); break;
            // The key stays held only through the first frame of the next "frames" command,
            // because HeldKeys is cleared after every frame.
            case "escape": Engine.HeldKeys.Add(KeyCode.Escape); break;
            case "frames":
                // A count of zero or less runs no frame. The loop also stops early once a frame
                // has asked to quit.
                for (int i = int.Parse(words[1]); i > 0 && !Engine.QuitRequested; i--)
                {
                    Engine.Frame();
                    Engine.HeldKeys.Clear();
                }
                break;
            case "coin": Handler<GameController>().FncCoinCollected(words[1]); break;
            case "player":
                // The first number sets x and the second sets z, with y kept at 0. Only the first
                // active object tagged Player moves.
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(Number(words[1]), 0, Number(words[2]));
                break;
            // Deactivating the player runs OnDisable on its enabled behaviours and hides it from
            // Find and FindObjectsOfType.
            case "crash": GameObject.FindGameObjectWithTag("Player").SetActive(false); break;
            case "show": Show(); break;
            default: Console.WriteLine("Unknown command: " + line); break;
        }
    }

    /// <summary>
    /// This takes the first match among active objects. If there is none, it throws
    /// IndexOutOfRangeException, which Main prints as an error.
    /// </summary>
    static T Handler<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>()[0];

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// The GameObject constructor registers the object in Engine.Objects, so it belongs to the
    /// loaded scene at once. The nested initializer sets the position on the existing readonly
    /// transform.
    /// </summary>
    static GameObject Add(string name, string tag = null, float x = 0, float z = 0) =>
        new GameObject(name) { tag = tag, transform = { position = new Vector3(x, 0, z) } };

    static void AddAds()
    {
        var ads = Add("AdsGameObject", "AdsGameObject");
        ads.AddComponent<AdMobPlugin>();
        ads.AddComponent<Ads>();
        ads.AddComponent<GoogleAnalytics>();
    }

    /// <summary>Builds a scene's objects, each script after the objects its Awake looks up.</summary>
    public static void Build(string scene)
    {
        switch (scene)
        {
            case "S0_MainMenu":
                AddAds();
                Add("Panel_MainMenu", "MainMenu");
                Add("Panel_Settings", "Settings");
                Add("Panel_Quit", "Quit");
                foreach (var button in new[] { "MusicOn", "MusicOff", "SoundOn", "SoundOff" }) Add("Btn_" + button, button);
                Add("Slider_Music").AddComponent<Slider>();
                Add("Slider_Sound").AddComponent<Slider>();
                var menu = Add("MainMenu");
                menu.AddComponent<AudioSource>();
                menu.AddComponent<GcMainMenu>();
                break;
            case "S0_SelectLevel":
                Add("Plane", "Plane");
                Add("Scrollbar").AddComponent<Scrollbar>();
                Add("Text_TotalCoins").AddComponent<Text>();
                foreach (var button in new[] { "StartGame", "Back", "NextPlane", "PrevPlane", "Airplane1", "Airplane2", "Airplane3", "Airplane4" })
                    Add("Button_" + button).AddComponent<Button>();
                // The 90-degree turn gives cos 0 and sin 1 in Transform.Translate, so local z
                // moves become world x moves and local x moves become world -z moves.
                var backdrop = Add("Backdrop", x: 1000);
                backdrop.transform.eulerAngles = new Vector3(0, 90, 0);
                backdrop.AddComponent<EnvironmentSpawner>();
                Add("SelectLevel").AddComponent<GcSelectLevel>();
                break;
            case "S1_CityToy":
                AddAds();
                Add("MainCamera", "MainCamera").AddComponent<AudioListener>();
                Add("Player", "Player");
                Add("Panel_Pause");
                Add("Panel_GameOver");
                Add("Panel_Top");
                foreach (var text in new[] { "Coins", "Distance", "Cars", "GOCoins", "GODistance", "NumberHit" })
                    Add("Text_" + text).AddComponent<Text>().text = "0";
                Add("StreetLightsCentreLine_1");
                Add("Road_1").AddComponent<EnvironmentSpawner>();
                // The two road segments start 270 apart along z.
                Add("Road_2", z: 270).AddComponent<EnvironmentSpawner>();
                var vehicle = Add("Vehicle", x: 1, z: 30);
                vehicle.AddComponent<AudioSource>();
                // The clip is named Horn, so PlayOneShot prints "Sound: Vehicle plays Horn".
                vehicle.AddComponent<VehicleMovement>().VehicleSound = new AudioClip { name = "Horn" };
                var controller = Add("GameController", "GameController");
                controller.AddComponent<AudioSource>();
                controller.AddComponent<GameController>();
                controller.AddComponent<GameUiController>();
                break;
        }
    }

    static void Show()
    {
        // loadedLevel is the index in BuildScenes, or -1 when the name is not listed.
        Console.WriteLine("Scene " + Application.loadedLevelName + " (" + Application.loadedLevel + ")");
        foreach (var o in Engine.Objects)
        {
            var p = o.transform.position;
            // "0.##" prints at most two decimals and drops trailing zeros, so 999.4 prints as
            // 999.4 and 1 prints as 1.
            var line = $"  {o.name} {(o.activeSelf ? "active" : "inactive")} at ({p.x:0.##}, {p.y:0.##}, {p.z:0.##})";
            if (o.GetComponent<Text>() is Text text) line += $" text \"{text.text}\"";
            if (o.GetComponent<Slider>() is Slider slider) line += $" value {slider.value:0.##}";
            if (o.GetComponent<Scrollbar>() is Scrollbar scrollbar) line += $" value {scrollbar.value:0.##}";
            if (o.GetComponent<AudioSource>() is AudioSource audio)
                line += $" audio {(audio.enabled ? "enabled" : "disabled")} volume {audio.volume:0.##}";
            Console.WriteLine(line);
        }
        // Prefs is a SortedDictionary, so the keys print in sorted order.
        Console.WriteLine("PlayerPrefs: " + string.Join(", ", Engine.Prefs.Select(pref => pref.Key + "=" + pref.Value)));
    }
}
