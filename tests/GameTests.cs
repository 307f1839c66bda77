using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh, as example/ does, with a PlayerPrefs file of its own.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt"));
        File.Delete(PlayerPrefs.path);
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene("UI_Scene");
        Engine.Step(Commands.frameTime);
    }

    [Fact]
    public void RewardedVideoPaysOnlyOnceLoaded()
    {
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
}
