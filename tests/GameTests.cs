/*
 * Plays the game end to end through Commands and checks what is on screen, saved prefs, shown ads,
 * music and controller state. The constructor gives every test a fresh start: it points
 * PLAYERPREFS_FILE at one temp file, deletes that file, resets the engine, registers both scenes,
 * loads UI_Scene and passes one frame. All tests share the engine's static state and that one
 * file, so the assembly turns off parallel test runs. Most steps go through Run, where each line
 * passes one 0.1 s frame; a test calls Commands.Click or Engine.Step directly when it has to look
 * between frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh, as example/ does, with a PlayerPrefs file of its own, and plays
/// it with the example's commands.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt"));
        File.Delete(PlayerPrefs.path);
        Launch();
    }

    /// <summary>
    /// Register follows Reset on every launch, and one frame passes after LoadScene before any
    /// command.
    /// </summary>
    static void Launch()
    {
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene("UI_Scene");
        Engine.Step(Commands.frameTime);
    }

    static void Run(params string[] lines)
    {
        foreach (string line in lines) Commands.Run(line);
    }

    /// <summary>
    /// Level buttons are named by their number, so level 3 on Hard is "click Play", "click Hard",
    /// "click DifficultyNext", "click 3".
    /// </summary>
    static void StartLevel(string difficulty, int level) => Run("click Play", "click " + difficulty, "click DifficultyNext", "click " + level);

    /// <summary>
    /// GameObject.Find sees only active objects, so false means inactive, destroyed or never made.
    /// </summary>
    static bool OnScreen(string name) => GameObject.Find(name) != null;

    static string Sprite(string name) => GameObject.Find(name).GetComponent<Image>().sprite.name;

    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    /// <summary>
    /// A key never saved reads as 0.
    /// </summary>
    static int Pref(string key) => PlayerPrefs.GetInt(key, 0);

    /// <summary>
    /// The first AudioSource on the AudioManager object is musicSource.
    /// </summary>
    static AudioSource Music() => GameObject.Find("AudioManager").GetComponent<AudioSource>();

    static GamePlayController Game => GamePlayController.SharedInstance;

    [Fact]
    public void RewardedVideoPaysOnlyOnceLoaded()
    {
        // Builds a bare AdsManager on a reset engine with no scenes: before reklamcek loads the
        // placements the rewarded video is not ready and pays nothing; after it, the finished view
        // pays 100.
        Engine.Reset();
        AdsManager ads = new GameObject("AdsManager").AddComponent<AdsManager>();
        int paid = 0;
        ads.OnRewardedVideoCompleted = reward => paid += reward;
        Advertisement.Initialize("test", true);
        ads.ShowRewardedVideoAds();
        Assert.Equal(0, paid);

        ads.reklamcek();
        ads.ShowRewardedVideoAds();
        Assert.Equal(100, paid);
    }

    [Fact]
    public void PlayShowsDifficultyMenuWithAnInterstitial()
    {
        Assert.Equal("menuBGClip", Music().clip.name);
        Assert.True(Music().isPlaying);
        Run("click Play");
        Assert.True(OnScreen("DifficultyMenu"));
        Assert.False(OnScreen("MainMenu"));
        Assert.Equal("interstitial", Advertisement.shown.Last());
    }

    [Fact]
    public void DifficultyButtonsSetDifficultyAndText()
    {
        Run("click Play");
        foreach ((string button, int difficulty, string text) in new[] { ("Easy", 1, "3 hits"), ("Medium", 2, "Only 1 hit"), ("Hard", 3, "Just one hit") })
        {
            Run("click " + button);
            Assert.Equal(difficulty, UIManager.SharedInstance.CurrentDifficultyLevel);
            Assert.Contains(text, Text("DifficultyText"));
        }
        Run("click DifficultyNext");
        Assert.True(OnScreen("LevelsMenu"));
        Run("click LevelsBack", "click DifficultyBack");
        Assert.True(OnScreen("MainMenu"));
        Assert.False(OnScreen("DifficultyMenu"));
    }

    [Fact]
    public void LevelsMenuOpensLevelOneAndLocksTheRestPerDifficulty()
    {
        // Going by the assertions below, this key opens level 2 on Easy only: Medium still shows
        // level 2 locked, Easy shows it unlocked, and level 1 is open on both.
        PlayerPrefs.SetInt("_level12", 1);
        Run("click Play", "click Medium", "click DifficultyNext");
        Assert.Equal("unlocked", Sprite("1"));
        Assert.Equal("locked", Sprite("2"));
        Assert.Equal("locked", Sprite("9"));
        Run("click LevelsBack", "click Easy", "click DifficultyNext");
        Assert.Equal("unlocked", Sprite("2"));
        Assert.Equal("locked", Sprite("3"));
        Run("click LevelsBack");
        Assert.True(OnScreen("DifficultyMenu"));
        Assert.False(OnScreen("LevelsMenu"));
    }

    [Fact]
    public void OpenLevelStartsWithCarParkingMarkersTimerAndHealth()
    {
        Run("click Play", "click DifficultyNext");
        // Click is called without Run so that no frame passes and the loading panel can still be
        // seen; after one Step it is gone.
        Commands.Click("1");
        Assert.True(OnScreen("LoadingPanel"));
        Engine.Step(Commands.frameTime);

        Assert.False(OnScreen("LoadingPanel"));
        Transform level = GameObject.Find("Level1").transform;
        Assert.Equal(level.GetChild(0).position, GameObject.Find("car1").transform.position);
        Assert.Equal(level.GetChild(1).position, GameObject.Find("ParkingPlane").transform.position);
        GameObject green = GameObject.FindGameObjectWithTag("green"), yellow = GameObject.FindGameObjectWithTag("yellow");
        Assert.Equal(level.GetChild(2).position, green.transform.position);
        Assert.Equal("green", green.GetComponent<Renderer>().material.name);
        Assert.Equal(level.GetChild(3).position, yellow.transform.position);
        Assert.Equal("yellow", yellow.GetComponent<Renderer>().material.name);
        // Without a difficulty click, level 1 starts with 95 s, written as 3 * 25 + 20, and a
        // health of 3.
        Assert.Equal(3 * 25 + 20, Game.time);
        Assert.Equal(3, Game.healthSlider.value);
        Assert.Equal("gamePlayBGClip", Music().clip.name);
        Assert.Same(GameObject.Find("car1").transform, GameObject.Find("Camera").GetComponent<RCCCarCamera>().playerCar);
    }

    [Fact]
    public void LockedLevelUnlocksByVideoAndStaysOpen()
    {
        Run("click Play", "click DifficultyNext", "click 2");
        Assert.True(OnScreen("LevelUnlockPanel"));
        Run("click UnlockBack");
        Assert.False(OnScreen("LevelUnlockPanel"));

        // Watching the video starts level 2 at once; parking there saves _level13, the key for the
        // level after it.
        Run("click 2", "click UnlockVideo");
        Assert.Contains("rewardedVideo", Advertisement.shown);
        Assert.Equal(2, UIManager.SharedInstance.CurrentSelectedLevel);
        Assert.True(OnScreen("GamePlayController"));
        Run("enter ParkingPlane", "click Park");
        Assert.Equal(1, Pref("_level13"));
        Run("click Home", "click Play", "click DifficultyNext");
        Assert.Equal("unlocked", Sprite("2"));
    }

    [Fact]
    public void GreenMarkerAdvancesTheChainAndYellowIgnoresTheCar()
    {
        StartLevel("Easy", 1);
        Transform level = GameObject.Find("Level1").transform;
        // Entering the yellow marker changes nothing: green stays on child 2, the first marker.
        Run("enter yellow");
        Assert.Equal(level.GetChild(2).position, GameObject.FindGameObjectWithTag("green").transform.position);

        // Each green entry moves green one marker on and yellow with it: after the first, green is
        // on child 3 and yellow on child 4.
        Run("enter green");
        Assert.Equal(level.GetChild(3).position, GameObject.FindGameObjectWithTag("green").transform.position);
        Assert.Equal(level.GetChild(4).position, GameObject.FindGameObjectWithTag("yellow").transform.position);

        // The last marker turns green with none after it.
        Run("enter green");
        Assert.Equal(level.GetChild(4).position, GameObject.FindGameObjectWithTag("green").transform.position);
        Assert.Null(GameObject.FindGameObjectWithTag("yellow"));
    }

    [Fact]
    public void StoppingInsideTheParkingShowsParkWhichClearsAndUnlocks()
    {
        StartLevel("Medium", 1);
        // Entering at speed 3 shows the destination but not Park; Park appears only once the speed
        // is 0, and leaving the plane hides both.
        Run("speed 3", "enter ParkingPlane");
        Assert.True(OnScreen("Destination"));
        Assert.False(OnScreen("Park"));
        Run("speed 0");
        Assert.True(OnScreen("Park"));
        Run("exit ParkingPlane");
        Assert.False(OnScreen("Destination"));
        Assert.False(OnScreen("Park"));

        // The velocity is still 0 from before, so entering and clicking Park straight away clears
        // the level.
        Run("enter ParkingPlane", "click Park");
        Assert.True(OnScreen("LevelClearMenu"));
        // Clearing level 1 on Medium saves _level22 and leaves Easy's _level12 unset.
        Assert.Equal(1, Pref("_level22"));
        Assert.Equal(0, Pref("_level12"));
    }

    [Fact]
    public void PlayNextLoadsTheNextLevelButStaysAtNine()
    {
        // With level 9 open on Easy, PlayNext from level 9 keeps the selected level at 9 and
        // closes the clear menu.
        PlayerPrefs.SetInt("_level19", 1);
        StartLevel("Easy", 9);
        Run("enter ParkingPlane", "click Park", "click PlayNext");
        Assert.Equal(9, UIManager.SharedInstance.CurrentSelectedLevel);
        Assert.False(OnScreen("LevelClearMenu"));

        // Back home and from level 1, PlayNext moves to level 2 and puts car2 on Level2's car
        // pose.
        Run("click Pause", "click Home", "click Play", "click DifficultyNext", "click 1", "enter ParkingPlane", "click Park", "click PlayNext");
        Assert.Equal(2, UIManager.SharedInstance.CurrentSelectedLevel);
        Assert.Equal(GameObject.Find("Level2").transform.GetChild(0).position, GameObject.Find("car2").transform.position);
    }

    [Fact]
    public void CrashesCostHealthUntilGameOverAndContinueHalvesTheAllowance()
    {
        StartLevel("Easy", 1);
        // Easy starts with health 3 and each hit costs 1; the third hit ends the game and hides
        // the controls.
        Run("hit");
        Assert.Equal(2, Game.healthSlider.value);
        Run("hit", "hit");
        Assert.True(OnScreen("GameOverMenu"));
        Assert.False(OnScreen("ControllerCanvas"));

        Run("click HealthContinue");
        Assert.False(OnScreen("GameOverMenu"));
        Assert.True(OnScreen("ControllerCanvas"));
        // After the continue the slider's maximum is 1, so a single further hit ends the game
        // again.
        Assert.Equal(1, Game.healthSlider.maxValue);
        Run("hit");
        Assert.True(OnScreen("GameOverMenu"));
    }

    [Fact]
    public void TimerRunsOutAndContinueGivesThirtyPercent()
    {
        StartLevel("Easy", 1);
        Assert.Equal("01:34", Text("TimeText"));
        // "wait 90" passes 901 frames, 90.1 s, taking the clock from 01:34 to 00:04; the 51 frames
        // of "wait 5" end it.
        Run("wait 90");
        Assert.Equal("00:04", Text("TimeText"));
        Run("wait 5");
        Assert.True(OnScreen("TimeOutPanel"));
        Assert.False(OnScreen("ControllerCanvas"));

        Run("click TimeContinue");
        Assert.False(OnScreen("TimeOutPanel"));
        Assert.True(OnScreen("ControllerCanvas"));
        Run("wait 1");
        // Thirty percent of 95 s is 28.5 s; less the 0.1 s of the continue line and the 1.1 s of
        // "wait 1", 27.3 s are left, shown as 00:27, and the 28.1 s of "wait 28" run them out.
        Assert.Equal("00:27", Text("TimeText"));
        Run("wait 28");
        Assert.True(OnScreen("TimeOutPanel"));
    }

    [Fact]
    public void PauseResumeRestartAndHome()
    {
        StartLevel("Easy", 1);
        // Commands refuses the hit sent while paused, so health stays 3.
        Run("click Pause", "hit");
        Assert.True(OnScreen("PausedMenu"));
        Assert.False(OnScreen("ControllerCanvas"));
        Assert.Equal(3, Game.healthSlider.value);
        Run("click Resume", "hit");
        Assert.False(OnScreen("PausedMenu"));
        Assert.True(OnScreen("ControllerCanvas"));
        Assert.Equal(2, Game.healthSlider.value);

        Run("click Pause", "click Restart");
        Assert.False(OnScreen("PausedMenu"));
        Assert.Equal(3, Game.healthSlider.value);

        // Home leaves Game_Play: its objects are gone and the menu music plays again.
        Run("click Pause", "click Home");
        Assert.True(OnScreen("MainMenu"));
        Assert.False(OnScreen("LoadingPanel"));
        Assert.False(OnScreen("GamePlayController"));
        Assert.Equal("menuBGClip", Music().clip.name);
    }

    [Fact]
    public void CameraButtonsSetTheModeAndChangeCameraCycles()
    {
        StartLevel("Easy", 1);
        RCCCamManager cameras = GameObject.Find("Camera").GetComponent<RCCCamManager>();
        Run("click Camera3");
        Assert.Equal(3, cameras.cameraMode);
        Assert.Equal(new[] { 0f, 0f, 1f, 0f }, Game.camButtons.Select(b => b.color.a));
        // Records the mode after each of three ChangeCamera clicks, starting from mode 3.
        int[] modes = new int[3];
        for (int i = 0; i < 3; i++)
        {
            Run("click ChangeCamera");
            modes[i] = cameras.cameraMode;
        }
        Assert.Equal(new[] { 2, 3, 1 }, modes);
    }

    [Fact]
    public void ToggleSwapsThePedals()
    {
        StartLevel("Easy", 1);
        Run("click Toggle");
        Assert.True(OnScreen("Backward"));
        Assert.False(OnScreen("Forward"));
        // The sprite names are the blank art Scenes made for the controller's empty fwd and bwd
        // fields.
        Assert.Equal("bwd", Sprite("Toggle"));
        Run("click Toggle");
        Assert.True(OnScreen("Forward"));
        Assert.False(OnScreen("Backward"));
    }

    [Fact]
    public void VehiclesWrapAndAreSaved()
    {
        Run("click Vehicles");
        Assert.False(OnScreen("MainMenu"));
        Assert.True(OnScreen("Vehicle1"));
        // From the first vehicle, Previous wraps to the third and saves its zero-based index 2;
        // Next wraps back to index 0.
        Run("click PreviousVehicle");
        Assert.True(OnScreen("Vehicle3"));
        Assert.False(OnScreen("Vehicle1"));
        Assert.Equal(2, Pref("_selectedUserHero"));
        Run("click NextVehicle");
        Assert.True(OnScreen("Vehicle1"));
        Assert.Equal(0, Pref("_selectedUserHero"));

        Run("click VehicleBack");
        Assert.True(OnScreen("MainMenu"));
        Assert.False(OnScreen("Vehicle1"));
        Run("click Vehicles", "click VehicleNext");
        Assert.True(OnScreen("LevelsMenu"));

        // Game_Play has no heroes: the kept menu's heroes are destroyed, and a new menu finds none.
        Run("click 1");
        UIManager.SharedInstance.vehiclSelectionMenu.SetActive(true);
        new GameObject("Vehicles").AddComponent<UserHeroSelection>();
        Assert.False(OnScreen("Vehicle1"));
    }

    [Fact]
    public void EarnCashMoreGamesAndLikeUs()
    {
        // Console output is captured so the line Application.OpenURL prints can be checked, and it
        // is restored before the asserts.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Run("click EarnCash", "click MoreGames", "click LikeUs");
        Console.SetOut(console);
        Assert.Equal(100, Pref("_cash"));
        Assert.Equal("default", Advertisement.shown.Last());
        Assert.Contains("open https://studio.example/", output.ToString());
    }

    [Fact]
    public void UnlockedLevelsSurviveARestart()
    {
        StartLevel("Easy", 1);
        Run("enter ParkingPlane", "click Park");
        // Launch rebuilds the game without deleting the prefs file, so the level 2 unlock saved by
        // parking must still show.
        Launch();
        Run("click Play", "click DifficultyNext");
        Assert.Equal("unlocked", Sprite("2"));
    }

    [Fact]
    public void RestoreStaysHidden()
    {
        // Restore carries PlatformSpecificButton and stays off screen here, while NoAds beside it
        // shows.
        Assert.True(OnScreen("NoAds"));
        Assert.False(OnScreen("Restore"));
    }
}
