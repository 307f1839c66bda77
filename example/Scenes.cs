// The editor's part: builds the game's two scenes from the project's own classes, as their saved
// scenes would, and wires each button to what the scene calls. Art is blank, named after its field.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Instance fields of any access, so private serialized fields can be set by name and given
    /// blank art.
    /// </summary>
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>
    /// What each button's click is wired to; a level button calls its own LevelView.
    /// </summary>
    public static readonly Dictionary<Button, Action> clicks = new Dictionary<Button, Action>();

    /// <summary>
    /// Each builder runs when Engine loads the scene of that name; the tests call this after
    /// Engine.Reset and before loading UI_Scene.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["UI_Scene"] = BuildUIScene;
        Engine.scenes["Game_Play"] = BuildGamePlay;
    }

    static void BuildUIScene()
    {
        GameObject audio = Make("AudioManager");
        // The two sources are added in this order, so GetComponent<AudioSource> on this object
        // returns musicSource, which the tests read as the music.
        Add<AudioManager>(audio, "musicSource", Add<AudioSource>(audio), "sfxSource", Add<AudioSource>(audio));
        Add<AdsManager>(Make("AdsManager"));

        GameObject ui = Make("UIManager");
        // Nine levels, matching Level1 to Level9 and car1 to car9 built for Game_Play.
        UIManager m = Add<UIManager>(ui, "numberOfLevels", 9);
        // Makes a child of the UIManager object and stores it in the named UIManager field, so
        // each menu is both in the scene and reachable from the manager.
        GameObject Menu(string name, string field, bool active = true)
        {
            GameObject menu = Make(name, ui, active);
            Set(m, field, menu);
            return menu;
        }
        GameObject main = Menu("MainMenu", "mainMenu");
        GameObject difficulty = Menu("DifficultyMenu", "difficultyMenu");
        GameObject levels = Menu("LevelsMenu", "levelsMenu");
        GameObject vehicles = Menu("VehicleMenu", "vehiclSelectionMenu");
        GameObject unlock = Menu("LevelUnlockPanel", "levelUnlockPanel");
        GameObject paused = Menu("PausedMenu", "gamePausedMenu");
        GameObject clear = Menu("LevelClearMenu", "levelClearMenu");
        GameObject over = Menu("GameOverMenu", "gameOverMenu");
        // Only the time-out panel is created inactive.
        GameObject timeOut = Menu("TimeOutPanel", "gameTimeOutPanel", false);
        Menu("LoadingPanel", "loadingPanel");

        m.playButton = Button("Play", main, m.OnMainMenuPlayNextClicked);
        // Vehicles has no manager method: its click shows the vehicle menu and hides the main menu
        // directly.
        Button("Vehicles", main, () => { vehicles.SetActive(true); main.SetActive(false); });
        Button("MoreGames", main, m.OnMainMenuMoreGamesClicked);
        Button("EarnCash", main, m.OnMainMenuEarnCashClicked);
        Button("RateUs", main, m.OnMainMenuRateUsClicked);
        Button("LikeUs", main, m.OnMainMenuLikeUsClicked);
        Button("NoAds", main, m.OnNoAdsClicked);
        // The Restore button also carries PlatformSpecificButton; the tests expect it off screen.
        Add<PlatformSpecificButton>(Button("Restore", main, m.OnRestoreClicked).gameObject);

        m.diffText = Add<Text>(Make("DifficultyText", difficulty));
        Button("Easy", difficulty, m.OnDifficultySelectionD1);
        Button("Medium", difficulty, m.OnDifficultySelectionD2);
        Button("Hard", difficulty, m.OnDifficultySelectionD3);
        Button("DifficultyNext", difficulty, m.OnDifficultySelectionNextClicked);
        Button("DifficultyBack", difficulty, m.OnDifficultySelectionBackClicked);

        // The level prefab gets its Button through Add rather than Button, so neither it nor its
        // clones are in clicks, and Commands.Click sends them to LevelView.
        GameObject level = Engine.Asset(new GameObject("Level"));
        Add<Button>(level);
        Add<Image>(level);
        Add<LevelView>(level);
        Set(m, "levelPrefab", level);
        Set(m, "levelsParent", Make("Levels", levels).transform);
        // As the editor's "Init Levels" context menu does.
        typeof(UIManager).GetMethod("InitLevels", Fields).Invoke(m, null);
        Button("LevelsBack", levels, m.OnLevelsMenuBackClicked);

        UserHeroSelection heroes = Add<UserHeroSelection>(vehicles);
        Button("NextVehicle", vehicles, heroes.OnNextHeroClicked);
        Button("PreviousVehicle", vehicles, heroes.OnPreviousHeroClicked);
        // The unlock button's GameObject, not the Button itself, goes into the unlockButton field.
        Set(heroes, "unlockButton", Button("UnlockVehicle", vehicles, heroes.OnHeroUnlockClicked).gameObject);
        Button("VehicleNext", vehicles, m.OnUserHeroSelectionNextClicked);
        Button("VehicleBack", vehicles, m.OnUserHeroSelectionBackClicked);

        Button("UnlockVideo", unlock, m.OnLevelUnlockVideoButton);
        Button("UnlockBack", unlock, m.OnLevelUnlockBackButton);
        Button("Resume", paused, m.OnPauseMenuResumeClicked);
        Button("PlayNext", clear, m.OnLevelClearPlayNextClicked);
        Button("HealthContinue", over, m.OnHealthOutResumeButton);
        Button("TimeContinue", timeOut, m.OnTimeOutResumeButton);
        // Every end-of-level menu gets its own Restart and Home under the same names;
        // Commands.Click presses the first active, interactable one, so a click reaches whichever
        // of these menus is active first in scene order.
        foreach (GameObject menu in new[] { paused, clear, over, timeOut })
        {
            Button("Restart", menu, m.OnLevelRestartClicked);
            Button("Home", menu, m.OnMainMenuClicked);
        }

        // Tagged so it can be found by tag; its children Vehicle1 to Vehicle3 are the vehicles the
        // selection cycles through, wrapping at both ends in the tests.
        GameObject repo = Make("UserHeroesRepo");
        repo.tag = "UserHeroesRepo";
        for (int i = 1; i <= 3; i++) Make("Vehicle" + i, repo);
    }

    static void BuildGamePlay()
    {
        GamePlayController gpc = Add<GamePlayController>(Make("GamePlayController"));
        // Level n: the car's pose, the parking pose, n + 2 marker poses, then an inactive finish.
        gpc._levels = new GameObject[9];
        // Level objects are roots, so their children's local positions are world positions: level
        // 1 puts the car at (1,0,0), parking at (1,0,100), markers at z 10, 20 and 30, and Finish
        // at child index 5.
        for (int n = 1; n <= 9; n++)
        {
            // The order of creation is relied on by the tests: GetChild(0) is the car pose,
            // GetChild(1) the parking pose, GetChild(2) the first marker.
            GameObject level = gpc._levels[n - 1] = Make("Level" + n);
            Make("Car", level).transform.localPosition = new Vector3(n, 0, 0);
            Make("Parking", level).transform.localPosition = new Vector3(n, 0, 100);
            for (int k = 1; k <= n + 2; k++) Make("Marker" + k, level).transform.localPosition = new Vector3(n, 0, 10 * k);
            Make("Finish", level, false);
        }

        GameObject camera = Make("Camera");
        // The Camera component goes into rccCamera; RCCCarCamera and RCCCamManager sit on the same
        // object.
        gpc.rccCamera = Add<Camera>(camera);
        Add<RCCCarCamera>(camera);
        Add<RCCCamManager>(camera);

        GameObject canvas = gpc.controllerCanvas = Make("ControllerCanvas");
        Button("Pause", canvas, gpc.OnPauseGameClicked);
        // Index i wires button Camera(i+1) to camera0(i+1), so Camera3 calls camera03.
        Action[] cameras = { gpc.camera01, gpc.camera02, gpc.camera03, gpc.camera04 };
        gpc.camButtons = new Image[4];
        for (int i = 0; i < 4; i++)
        {
            gpc.camButtons[i] = Button("Camera" + (i + 1), canvas, cameras[i]).image;
            // Only Camera1's image starts opaque; the others get alpha 0, which "show" prints as
            // faded.
            gpc.camButtons[i].color.a = i == 0 ? 1 : 0;
        }
        Button("ChangeCamera", canvas, gpc.changeCamera);
        gpc.togl = Button("Toggle", canvas, gpc.toggleControl);
        // fwd is a Sprite field the controller left empty, so Add gave it blank art named "fwd";
        // the toggle test later expects "bwd" the same way.
        gpc.togl.image.sprite = gpc.fwd;
        // Forward and Backward do nothing when clicked; the controller holds them so one can be
        // shown and the other hidden.
        gpc.forward = Button("Forward", canvas, () => { });
        gpc.backward = Button("Backward", canvas, () => { });
        // Park starts hidden and is handed to CheckDistance below.
        Button park = Button("Park", canvas, gpc.parkButton, false);
        gpc.healthSlider = Add<Slider>(Make("HealthSlider", canvas));
        gpc.timeText = Add<Text>(Make("TimeText", canvas));

        GameObject plane = gpc.parkingPlane = Make("ParkingPlane");
        // The destination marker is an inactive child of the parking plane.
        Add<Parking>(plane).des = Make("Destination", plane, false);
        Add<CheckDistance>(plane).parkButton = park;

        for (int n = 1; n <= 9; n++)
        {
            // One root car per level, named as Commands.Drive looks them up: "car" plus the
            // selected level.
            GameObject car = Make("car" + n);
            Add<Rigidbody>(car);
            Add<Collider>(car);
            Add<CarHit>(car);
            Add<RCCCarControllerV2>(car);
        }

        // The cube prefab goes through Engine.Asset like the level prefab; its HitPickable "green"
        // field takes the controller's green value, whose name the tests expect on the green
        // marker's material.
        gpc.cube = Engine.Asset(new GameObject("Cube"));
        Add<Renderer>(gpc.cube);
        Add<Collider>(gpc.cube);
        Add<HitPickable>(gpc.cube, "green", gpc.green);
    }

    /// <summary>
    /// The parent is set before SetActive, so the active state is judged within the new parent.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject made = new GameObject(name);
        if (parent != null) made.transform.parent = parent.transform;
        made.SetActive(active);
        return made;
    }

    static Button Button(string name, GameObject parent, Action click, bool active = true)
    {
        GameObject made = Make(name, parent, active);
        // The Image comes first so the Button's image property, which looks the Image up on the
        // object, finds it.
        Add<Image>(made);
        Button button = Add<Button>(made);
        // The indexer replaces any earlier entry for the same button rather than throwing.
        clicks[button] = click;
        return button;
    }

    /// <summary>
    /// Adds a component with its serialized fields given as name, value pairs; a script's clip,
    /// sprite and material fields left empty get blank art named after the field.
    /// </summary>
    static T Add<T>(GameObject gameObject, params object[] fields) where T : Component, new()
    {
        T component = gameObject.AddComponent<T>();
        // Pairs are read two at a time, the name at an even index and its value after it; they are
        // set before the art loop, so a value given here is never replaced by blank art.
        for (int i = 0; i < fields.Length; i += 2) Set(component, (string)fields[i], fields[i + 1]);
        // Components that are not MonoBehaviours, such as Button, Image or Text, get no art.
        if (!(component is MonoBehaviour)) return component;
        foreach (FieldInfo field in typeof(T).GetFields(Fields))
        {
            Type type = field.FieldType;
            // Only empty fields of exactly AudioClip, Sprite or Material get art, so an empty
            // Sprite field named fwd gets a Sprite named "fwd".
            if (field.GetValue(component) == null && (type == typeof(AudioClip) || type == typeof(Sprite) || type == typeof(Material)))
            {
                UnityEngine.Object art = (UnityEngine.Object)Activator.CreateInstance(type);
                art.name = field.Name;
                field.SetValue(component, art);
            }
        }
        return component;
    }

    /// <summary>
    /// The field is looked up on the runtime type; a name with no such field makes GetField return
    /// null and the call throw NullReferenceException.
    /// </summary>
    static void Set(object component, string field, object value) => component.GetType().GetField(field, Fields).SetValue(component, value);
}
