/*
 * Builds the object trees of the two scenes that Host registers. Each method creates GameObjects
 * through Make and the small helpers below, attaches the game's scripts to them and fills the
 * scripts' fields with those same objects and with chosen numbers. All of this runs inside
 * Engine.Load while its building flag is set, so no Awake runs until the finished scene is woken.
 * Creation order sets the order in which Engine sends each message. Objects that should start
 * hidden are made inactive, and their names form the paths that Host's find, slide and show
 * commands use.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's two scenes as the host builds them: the scripts on their objects and every field
/// that they use. Art is a blank placeholder; the numbers that the scripts leave to a scene are
/// chosen here.
/// </summary>
public static class Scenes
{
    public static void MainMenu()
    {
        // Made first, so its scripts come first in every Start and update pass of this scene.
        Make("GameManager").AddComponent<MyGameManager>();
        GameObject mainCamera = Make("Main Camera");
        // The bike camera and the Bikes holder start inactive, while the main camera and the live
        // background start active.
        GameObject bikeCam = Make("Bike Camera", null, false);
        GameObject liveBg = Make("Live Background");
        GameObject bikes = Make("Bikes", null, false);
        AudioSource buttonSound = Make("Button Sound").AddComponent<AudioSource>();
        AudioSource bgSound = Make("Background Music").AddComponent<AudioSource>();

        GameObject canvas = Make("Canvas");
        Text coins = Label("Coins", canvas, "");
        Text level = Label("Level", canvas, "");
        GameObject mainPanel = Make("MainMenuPanel", canvas);
        // Of the panels, only MainMenuPanel starts active. The Music and Sound sliders sit under
        // the inactive SettingsPanel, so show lists them only while it is open, but Find still
        // reaches them.
        GameObject bikePanel = Make("BikeSelectionPanel", canvas, false);
        GameObject levelPanel = Make("LevelSelectionPanel", canvas, false);
        GameObject loadingPanel = Make("LoadingPanel", canvas, false);
        GameObject quitPanel = Make("QuitPanel", canvas, false);
        GameObject settingsPanel = Make("SettingsPanel", canvas, false);
        Slider music = Make("Music", settingsPanel).AddComponent<Slider>();
        Slider sound = Make("Sound", settingsPanel).AddComponent<Slider>();

        // MainMenu, BikeSelection and LevelSelection all sit on the one Canvas object and receive
        // the same panels, cameras, sounds, labels and sliders, so any of them can switch what the
        // others show.
        MainMenu menu = canvas.AddComponent<MainMenu>();
        menu.panel_MainMenu = mainPanel;
        menu.panel_LevelSelection = levelPanel;
        menu.panel_JetSelection = bikePanel;
        menu.panel_Quit = quitPanel;
        menu.panel_Settings = settingsPanel;
        menu.Bikes = bikes;
        menu.Live_Bg = liveBg;
        menu.TopLevelCompleteText = level;
        menu.TopCoinsText = coins;
        menu.ButtonSound = buttonSound;
        menu.BGSound = bgSound;
        menu.mainCamera = mainCamera;
        menu.bikeCam = bikeCam;
        menu.Slider_Music = music;
        menu.Slider_Sound = sound;

        // One label per bike holds its price text: Bike1 reads "Unlocked" and Bike3 reads "2000".
        string[] prices = { "Unlocked", "1000", "2000", "3000", "5000" };
        BikeSelection selection = canvas.AddComponent<BikeSelection>();
        selection.panel_MainMenu = mainPanel;
        selection.panel_LevelSelection = levelPanel;
        selection.panel_BikeSelection = bikePanel;
        selection.panel_Settings = settingsPanel;
        selection.Bike = bikes;
        selection.LiveBg = liveBg;
        selection.Bikes = new GameObject[5];
        selection.Tag = new GameObject[5];
        selection.Statistics = new GameObject[5];
        // Index i holds bike i + 1's model, price tag and statistics object, so the three arrays
        // line up with each other.
        for (int i = 0; i < 5; i++)
        {
            selection.Bikes[i] = Model("Bike" + (i + 1), bikes, false);
            selection.Tag[i] = Label("Price" + (i + 1), bikePanel, prices[i]).gameObject;
            // Each price tag starts hidden.
            selection.Tag[i].SetActive(false);
            selection.Statistics[i] = Make("Statistics" + (i + 1), bikePanel, false);
        }
        selection.AmountNotEnough = Label("AmountNotEnough", bikePanel, "Not enough coins.").gameObject;
        selection.txtAmountNotEnough = Label("BuyNotEnough", bikePanel, "Not enough coins to buy this bike.").gameObject;
        selection.txtAmountNotEnough.SetActive(false);
        selection.mainCamera = mainCamera;
        selection.bikeCam = bikeCam;
        // Continue and Buy are wired, so Host clicks Func_BikeSelect and Buy_Func only while these
        // buttons are shown and on. Previous and Next carry no call, so clicks on their methods
        // are never blocked.
        selection.btnContinue = Button("Continue", bikePanel, "BikeSelection.Func_BikeSelect");
        selection.Btn_PreviousBike = Button("Previous", bikePanel);
        selection.BtnNextBike = Button("Next", bikePanel);
        selection.BtnBuy = Button("Buy", bikePanel, "BikeSelection.Buy_Func");
        selection.cash = coins;
        selection.TopLevelCompleteText = level;
        selection.buttonSound = buttonSound;
        selection.BGSound = bgSound;
        selection.Slider_Music = music;
        selection.Slider_Sound = sound;

        LevelSelection levels = canvas.AddComponent<LevelSelection>();
        levels.panel_MainMenu = mainPanel;
        levels.panel_LevelSelection = levelPanel;
        levels.panel_BikeSelection = bikePanel;
        levels.Panel_loading = loadingPanel;
        levels.Bikes = bikes;
        levels.LiveBg = liveBg;
        levels.mainCamera = mainCamera;
        levels.bikeCam = bikeCam;
        // Twelve levels. Index i serves the button named Level(i + 1), its Lock child and its
        // stars.
        levels.levelStars = new GameObject[12];
        levels.levelButtons = new Button[12];
        levels.Lock = new Button[12];
        levels.LockChild = new Button[12];
        for (int i = 0; i < 12; i++)
        {
            // Each level button is wired with its own number, so "click
            // LevelSelection.Func_LoadLevel 3" needs Level3 itself to be on.
            levels.levelButtons[i] = Button("Level" + (i + 1), levelPanel, "LevelSelection.Func_LoadLevel " + (i + 1));
            // Every level button starts off, so a level click prints "off" until a script sets the
            // button interactable.
            levels.levelButtons[i].interactable = false;
            // All twelve Lock buttons share one call with no number, so any one of them that is
            // shown and on lets a click of func_LockButtonClick through.
            levels.Lock[i] = Button("Lock", levels.levelButtons[i].gameObject, "LevelSelection.func_LockButtonClick");
            // Padlock carries no call.
            levels.LockChild[i] = Button("Padlock", levels.Lock[i].gameObject);
            levels.levelStars[i] = Stars(levels.levelButtons[i].gameObject);
        }
        levels.txtLevelLocked = Label("LevelLocked", levelPanel, "This level is locked.").gameObject;
        levels.txtLevelLocked.SetActive(false);
        levels.buttonSound = buttonSound;
        // The loading label and progress bar sit under the inactive LoadingPanel.
        levels.loadingText = Label("Progress", loadingPanel, "");
        levels.loadingSlider = Make("ProgressBar", loadingPanel).AddComponent<Slider>();
    }

    public static void GamePlay()
    {
        // Made first, so that GamePlay's Start runs before GameStates' and the objective panel
        // holds the game paused.
        GamePlay gamePlay = Make("GamePlay").AddComponent<GamePlay>();
        // The only CameraController in the scene; Host's enter, exit and hit commands take the
        // bike from its player field.
        GameObject camera = Make("Camera");
        CameraController follow = camera.AddComponent<CameraController>();
        // Distance -8 and height 3 are values chosen here for the follow camera.
        follow.distance = -8;
        follow.height = 3;
        gamePlay.EnvironmentOne = Make("EnvironmentOne");
        // Only EnvironmentOne starts active; the second environment, snow and rain start hidden.
        gamePlay.EnvironmentTwo = Make("EnvironmentTwo", null, false);
        gamePlay.Snow = Make("Snow", null, false);
        gamePlay.Rain = Make("Rain", null, false);
        // The material is named so that show prints "skybox SnowSky" once it is set. Engine.Load
        // sets the skybox back to none for each scene.
        gamePlay.SnowSky = new Material { name = "SnowSky" };
        // Host's enter, exit and hit find these objects by tag, compared case by case: "enter
        // inAir" reaches Jump, and "hit ground" reaches Ground. Of the four, only Track's collider
        // is not a trigger.
        gamePlay.Destination = Touching("Destination", "Destination", true);
        Touching("Track", "Track", false);
        Touching("Ground", "ground", true);
        Touching("Jump", "inAir", true);
        GameObject fireworks = Make("Fireworks", null, false);

        // The Levels object holds twelve inactive level roots, each with a Start and an End
        // marker.
        startlevel start = Make("Levels").AddComponent<startlevel>();
        start.Level = new GameObject[12];
        gamePlay.PlayerPos = new GameObject[12];
        gamePlay.DestinationPosition = new GameObject[12];
        for (int i = 0; i < 12; i++)
        {
            start.Level[i] = Make("Level" + (i + 1), start.gameObject, false);
            gamePlay.PlayerPos[i] = Make("Start" + (i + 1), start.Level[i]);
            // Starts lie 1000 apart along z, and each End is 300 + 50·i beyond its Start. Level1
            // (i = 0) runs from z 0 to 300, and Level3 (i = 2) runs from z 2000 to 2400.
            gamePlay.PlayerPos[i].transform.position = new Vector3(0, 0, 1000 * i);
            gamePlay.DestinationPosition[i] = Make("End" + (i + 1), start.Level[i]);
            gamePlay.DestinationPosition[i].transform.position = new Vector3(0, 0, 1000 * i + 300 + 50 * i);
        }

        GameObject canvas = Make("Canvas");
        Text timer = Label("Timer", canvas, "");
        // Only ObjectivePanel starts active among the panels.
        GameObject objective = Make("ObjectivePanel", canvas);
        GameObject play = Make("GameplayPanel", canvas, false);
        GameObject pause = Make("PausePanel", canvas, false);
        GameObject settings = Make("SettingsPanel", canvas, false);
        GameObject complete = Make("LevelCompletePanel", canvas, false);
        GameObject fail = Make("LevelFailPanel", canvas, false);
        GameObject loading = Make("LoadingPanel", canvas, false);
        // One Reason label under the fail panel is shared by the PlayerScript and CrashScript of
        // all five bikes.
        Text failReason = Label("Reason", fail, "");

        GameStates states = canvas.AddComponent<GameStates>();
        states.panel_Objective = objective;
        states.panel_Gameplay = play;
        states.panel_Pause = pause;
        states.panel_Settings = settings;
        states.panel_LevelComplete = complete;
        states.panel_LevelFail = fail;
        states.panel_Loading = loading;
        states.levelFlips = Label("FlipsNeeded", objective, "");
        states.timer = timer;
        states.PauseTime = Label("Time", pause, "");
        states.PauseLevel = Label("Level", pause, "");
        states.pauseFlips = Label("Flips", pause, "");
        states.Slider_Music = Make("Music", settings).AddComponent<Slider>();
        states.Slider_Sound = Make("Sound", settings).AddComponent<Slider>();
        // The three stars under the complete panel start hidden.
        states.CompStarGO = Stars(complete);
        states.CompCoins = Label("Coins", complete, "");
        states.CompTime = Label("Time", complete, "");
        states.CompLevel = Label("Level", complete, "");
        states.completeFlips = Label("Flips", complete, "");
        states.FailCoins = Label("Coins", fail, "");
        states.FailTime = Label("Time", fail, "");
        states.FailLevel = Label("Level", fail, "");
        states.failedFLips = Label("Flips", fail, "");
        states.loadingText = Label("Progress", loading, "");
        states.loadingSlider = Make("ProgressBar", loading).AddComponent<Slider>();
        states.buttonSound = Make("Button Sound").AddComponent<AudioSource>();

        WheelieScript wheelie = canvas.AddComponent<WheelieScript>();
        // Angles of -90 and 90 with speeds of 50 and -50 are values chosen here for the wheelie
        // script.
        wheelie.wheelie = -90;
        wheelie.speed = 50;
        wheelie.ReverseWheelie = 90;
        wheelie.ReverseSpeed = -50;
        // Two labels named FlipPoints exist, one under GameplayPanel and one under PausePanel;
        // only their paths tell them apart.
        wheelie.FlipsCount = Label("FlipPoints", play, "0");
        wheelie.flipCounterText = Label("Flips", play, "0");
        wheelie.pauseCoinsText = Label("FlipPoints", pause, "0");

        gamePlay.PlayerBike = new GameObject[5];
        // Both scripts share the one array object, so the bikes stored in the loop below are seen
        // by both.
        wheelie.Player = gamePlay.PlayerBike;
        for (int i = 0; i < 5; i++)
        {
            // Five inactive bike roots. Their components run in this order: Transform, MeshFilter,
            // MeshRenderer, Rigidbody, carScript, PlayerScript, CrashScript. That is the order in
            // which a message sent by Host's Touch reaches their scripts.
            GameObject bike = Model("Bike" + (i + 1), null, false);
            gamePlay.PlayerBike[i] = bike;
            bike.AddComponent<Rigidbody>();
            // Rider starts shown and Ragdoll hidden.
            GameObject rider = Make("Rider", bike);
            GameObject ragdoll = Make("Ragdoll", bike, false);
            carScript car = bike.AddComponent<carScript>();
            // An engine power of 600 is a value chosen here. The two rear wheel colliders carry
            // the motorTorque that show prints.
            car.enginePower = 600;
            car.wheelRR = Make("WheelRR", bike).AddComponent<WheelCollider>();
            car.wheelRL = Make("WheelRL", bike).AddComponent<WheelCollider>();
            PlayerScript player = bike.AddComponent<PlayerScript>();
            player.fireWorks = fireworks;
            player.Camera = camera;
            player.character = rider;
            player.char_Ragdoll = ragdoll;
            player.FailReason = failReason;
            CrashScript crash = bike.AddComponent<CrashScript>();
            crash.FailReason = failReason;
            crash.charecter = rider;
            crash.destination = gamePlay.Destination;
            crash.panel_Gameplay = play;
            crash.char_Ragdoll = ragdoll;
        }
    }

    /// <summary>
    /// The GameObject constructor registers the object with Engine. Parenting happens before
    /// SetActive, so activeInHierarchy already sees the parent. While the scene is being built,
    /// SetActive wakes nothing.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Labels are always made active; callers hide them afterwards where needed.
    /// </summary>
    static Text Label(string name, GameObject parent, string text)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The Image is added before the Button, because Host's click test reads the Image's enabled
    /// flag. A null onClick leaves the button unwired.
    /// </summary>
    static Button Button(string name, GameObject parent, string onClick = null)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        button.onClick = onClick;
        return button;
    }

    // Three stars, hidden until earned.
    static GameObject Stars(GameObject parent)
    {
        // The Stars holder is active while its three stars start hidden.
        GameObject stars = Make("Stars", parent);
        for (int i = 0; i < 3; i++)
        {
            Make("Star" + (i + 1), stars, false);
        }
        return stars;
    }

    // A blank placeholder for a bike's art: a mesh of two triangles and one material.
    static GameObject Model(string name, GameObject parent, bool active)
    {
        // Two triangles, (0,1,2) and (2,1,3), form a quad 1 high and 2 long along z in the x = 0
        // plane, all normals facing +x.
        GameObject go = Make(name, parent, active);
        Mesh mesh = new Mesh();
        mesh.vertices = new Vector3[] { new Vector3(0, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 2), new Vector3(0, 1, 2) };
        mesh.normals = new Vector3[] { new Vector3(1, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 0, 0) };
        mesh.uv = new Vector2[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 0), new Vector2(1, 1) };
        mesh.triangles = new int[] { 0, 1, 2, 2, 1, 3 };
        go.AddComponent<MeshFilter>().mesh = mesh;
        // Each material is named after its object.
        go.AddComponent<MeshRenderer>().material = new Material { name = name };
        return go;
    }

    // An object that the ridden bike can touch, found by its tag.
    static GameObject Touching(string name, string tag, bool trigger)
    {
        // Root-level and active, with one box collider whose isTrigger comes from the caller.
        GameObject go = Make(name);
        go.tag = tag;
        go.AddComponent<BoxCollider>().isTrigger = trigger;
        return go;
    }
}
