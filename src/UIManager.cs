/*
 * Runs the game's menus and stored settings. Button callbacks show and hide menu panels,
 * PlayerPrefs holds hero, cash, level and difficulty, and the Game_Play and UI_Scene scenes are
 * loaded from here. The menu path runs from the main menu to difficulty, then levels, then
 * Game_Play with the loading panel shown. Rewarded-video actions assign a handler to
 * AdsManager.OnRewardedVideoCompleted before requesting the ad, and each assignment replaces the
 * previous one. The object persists across scene loads as a singleton, so gameplay classes reach
 * its panels through SharedInstance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class UIManager : MonoBehaviour
{
    [SerializeField] public GameObject mainMenu;
    [SerializeField] public GameObject vehiclSelectionMenu;
    [SerializeField] public GameObject levelsMenu;
    [SerializeField] public GameObject difficultyMenu;
    [SerializeField] public GameObject levelUnlockPanel;
    [SerializeField] public GameObject gamePausedMenu;
    [SerializeField] public GameObject levelClearMenu;
    [SerializeField] public GameObject gameOverMenu;
    [SerializeField] public GameObject gameTimeOutPanel;
    [SerializeField] GameObject loadingPanel;
    [SerializeField] int numberOfLevels;
    [SerializeField] GameObject levelPrefab;
    [SerializeField] Transform levelsParent;

    [SerializeField] GameObject pauseBanner;
    [SerializeField] GameObject gameClearBanner;

    /// <summary>
    /// Holds the level chosen on the unlock panel until the rewarded-video handler saves its unlock
    /// key; 0 means none is pending.
    /// </summary>
    private int videoLevelSelected;

    public Button playButton;
    public Text diffText;


    #region PLAYER PREFS DATA
    /// <summary>
    /// Each of these properties reads or writes PlayerPrefs on every access, so values persist
    /// between sessions; unset keys give 0 for hero and cash and 1 for level and difficulty.
    /// </summary>
    public int CurrentSelectedHero
    {
        get
        {
            return PlayerPrefs.GetInt("_selectedUserHero", 0);
        }
        set
        {
            PlayerPrefs.SetInt("_selectedUserHero", value);
        }
    }

    public int PlayerCash
    {
        get
        {
            return PlayerPrefs.GetInt("_cash", 0);
        }
        set
        {
            PlayerPrefs.SetInt("_cash", value);
        }
    }

    /// <summary>
    /// Level numbers start at 1 and are joined with the difficulty to form unlock keys such as
    /// "_level25".
    /// </summary>
    public int CurrentSelectedLevel
    {
        get
        {
            return PlayerPrefs.GetInt("_currentLevel", 1);
        }
        set
        {
            PlayerPrefs.SetInt("_currentLevel", value);
        }
    }

    // 1 = level 1 Easy
    // 2 = level 1 Mediu
    // 3 = level 1 Hard
    public int CurrentDifficultyLevel
    {
        get
        {
            return PlayerPrefs.GetInt("_difficulty", 1);
        }
        set
        {
            PlayerPrefs.SetInt("_difficulty", value);
        }
    }
    #endregion


    #region SINGLETON PATTERN
    static UIManager _instance;

    public static UIManager SharedInstance
    {
        get { return _instance; }
    }
    #endregion


    #region UNITY CALLBACKS
    void Awake()
    {
        //Singleton
        if (_instance == null)
        {
            _instance = this;

            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // The copy that arrives with a reloaded UI_Scene hides the kept loading panel before it
            // removes itself.
            _instance.HideLoadingPanel();
            DestroyImmediate(gameObject);
        }
    }

    void OnEnable()
    {
        // Runs once, as this object lives across scene loads; after a reload the panel is hidden
        // by Awake's copy or by GamePlayController.Start.
        HideLoadingPanel();
    }
    #endregion


    /// <summary>
    /// Runs once, since this object persists. It leaves only the main menu visible, then starts ads
    /// and the menu music.
    /// </summary>
    void Start()
    {
        videoLevelSelected = 0;
        mainMenu.SetActive(true);
        levelsMenu.SetActive(false);
        vehiclSelectionMenu.SetActive(false);
        gamePausedMenu.SetActive(false);
        levelClearMenu.SetActive(false);
        difficultyMenu.SetActive(false);
        gameOverMenu.SetActive(false);
        loadingPanel.SetActive(false);
        levelUnlockPanel.SetActive(false);

        videoButtonClicked = false;
        Advertisement.Initialize("YOUR_GAME_ID", false);
        AdsManager.SharedInstance.ShowBanner();
        AdsManager.SharedInstance.reklamcek();
        AudioManager.SharedInstance.PlayMenuBGSound();
    }


    #region LOADING SCREEN
    /// <summary>
    /// Also asks AdsManager for an ad while the panel covers the scene load that usually follows.
    /// </summary>
    public void ShowLoadingPanel()
    {
        loadingPanel.SetActive(true);
        AdsManager.SharedInstance.ShowAds();
    }

    public void HideLoadingPanel()
    {
        loadingPanel.SetActive(false);
    }
    #endregion


    /// <summary>
    /// The activeSelf check stops repeated calls from replaying the sound and requesting another
    /// ad.
    /// </summary>
    public void ShowGameOver()
    {
        if (!gameOverMenu.activeSelf)
        {
            AudioManager.SharedInstance.PlayGameOverSound();
            gameOverMenu.SetActive(true);
            AdsManager.SharedInstance.ShowAds();
        }
    }

    public void ShowGameClear()
    {
        AudioManager.SharedInstance.PlayGameCompleteSound();
        levelClearMenu.SetActive(true);
        AdsManager.SharedInstance.ShowAds();
    }


    #region MAIN MENU
    /// <summary>
    /// Play leads to the difficulty menu; the vehicle selection menu is not on this path.
    /// </summary>
    public void OnMainMenuPlayNextClicked()
    {
        AudioManager.SharedInstance.PlayButtonClickedSound();

        mainMenu.SetActive(false);

        difficultyMenu.SetActive(true);
        AdsManager.SharedInstance.ShowInterstitialAds();

    }

    public void OnMainMenuMoreGamesClicked()
    {
        AudioManager.SharedInstance.PlayButtonClickedSound();
        // Advertisement.Show is called only when the Unity Ads SDK reports an ad ready.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
    bool videoButtonClicked;
    public void OnMainMenuEarnCashClicked()
    {
        AudioManager.SharedInstance.PlayButtonClickedSound();

        // Rewards are added to PlayerCash, which writes straight to PlayerPrefs.
        AdsManager.SharedInstance.OnRewardedVideoCompleted = (int reward) => {
            PlayerCash += reward;
        };
        AdsManager.SharedInstance.ShowRewardedVideoAds();
    }


    public void OnMainMenuRateUsClicked()
    {
        AudioManager.SharedInstance.PlayButtonClickedSound();
    }

    public void OnMainMenuLikeUsClicked()
    {
        AudioManager.SharedInstance.PlayButtonClickedSound();
        Application.OpenURL("https://studio.example/");
    }
    #endregion


    #region LEVELS MENU
    /// <summary>
    /// Expects CurrentSelectedLevel to be set already, as LevelView and the unlock handler do;
    /// Game_Play loads while this object and its panels persist.
    /// </summary>
    public void OnLevelsMenuNextClicked()
    {
        ShowLoadingPanel();
        SceneManager.LoadScene("Game_Play");
    }

    /// <summary>
    /// Back returns to the difficulty menu, the screen shown before the levels menu.
    /// </summary>
    public void OnLevelsMenuBackClicked()
    {
        AudioManager.SharedInstance.PlayButtonClickedSound();
        difficultyMenu.SetActive(true);
        levelsMenu.SetActive(false);
        AdsManager.SharedInstance.ShowInterstitialAds();
    }
    #endregion


    #region USER HERO SELECTION METHODS
    public void OnUserHeroSelectionNextClicked()
    {
        AudioManager.SharedInstance.PlayButtonClickedSound();

        Debug.Log("OnUserHeroSelectionNextClicked: check if selected vehicle is unlocked.");
        bool isVehicleUnlocked = true;

        if (isVehicleUnlocked)
        {
            vehiclSelectionMenu.SetActive(false);
            levelsMenu.SetActive(true);
        }
    }

    public void OnUserHeroSelectionBackClicked()
    {
        AudioManager.SharedInstance.PlayButtonClickedSound();
        mainMenu.SetActive(true);
        vehiclSelectionMenu.SetActive(false);
        AdsManager.SharedInstance.ShowInterstitialAds();
    }
    #endregion
    /// <summary>
    /// The difficulty is already stored by the D1 to D3 handlers, so this only swaps panels; each
    /// LevelView rereads its unlock key for the stored difficulty whenever it is enabled.
    /// </summary>
    public void OnDifficultySelectionNextClicked()
    {
        AudioManager.SharedInstance.PlayButtonClickedSound();
        levelsMenu.SetActive(true);
        difficultyMenu.SetActive(false);

    }
    public void OnDifficultySelectionBackClicked()
    {
        AudioManager.SharedInstance.PlayButtonClickedSound();
        mainMenu.SetActive(true);
        difficultyMenu.SetActive(false);
        AdsManager.SharedInstance.ShowInterstitialAds();

    }
    /// <summary>
    /// Each difficulty button only records the choice and its description; moving on needs
    /// OnDifficultySelectionNextClicked.
    /// </summary>
    public void OnDifficultySelectionD1()
    {
        AudioManager.SharedInstance.PlayButtonClickedSound();
        diffText.text = "Ameture mode.\n You are allowed to make 3 hits.";
        CurrentDifficultyLevel = 1;
    }
    public void OnDifficultySelectionD2()
    {
        AudioManager.SharedInstance.PlayButtonClickedSound();
        diffText.text = "Drive safley.\nOnly 1 hit is allowed.";
        CurrentDifficultyLevel = 2;
    }
    public void OnDifficultySelectionD3()
    {
        AudioManager.SharedInstance.PlayButtonClickedSound();
        diffText.text = "Drive like a pro.\nJust one hit and you are failed.";
        CurrentDifficultyLevel = 3;
    }

    #region PAUSE MENU METHODS
    /// <summary>
    /// A timeScale of 0 freezes physics and time-based movement until resume, restart or the main
    /// menu sets it back to 1.
    /// </summary>
    public void OnPauseGameClicked()
    {
        AudioManager.SharedInstance.PlayButtonClickedSound();

        Time.timeScale = 0;
        gamePausedMenu.SetActive(true);
        AdsManager.SharedInstance.ShowVideoInterstitialAds();
    }

    /// <summary>
    /// Time scale is restored before loading because a scene load does not reset it. Every
    /// end-of-level panel is hidden because this persistent canvas carries them into the new scene.
    /// </summary>
    public void OnLevelRestartClicked()
    {
        AudioManager.SharedInstance.PlayButtonClickedSound();

        Time.timeScale = 1;
        gamePausedMenu.SetActive(false);
        levelClearMenu.SetActive(false);
        gameOverMenu.SetActive(false);
        gameTimeOutPanel.SetActive(false);
        ShowLoadingPanel();
        SceneManager.LoadScene("Game_Play");
    }

    /// <summary>
    /// Panels are reset to the main menu layout here because UI_Scene's own UIManager copy destroys
    /// itself, leaving this instance's panel state in use.
    /// </summary>
    public void OnMainMenuClicked()
    {
        AudioManager.SharedInstance.PlayButtonClickedSound();
        ShowLoadingPanel();
        Time.timeScale = 1;
        gamePausedMenu.SetActive(false);
        levelClearMenu.SetActive(false);
        gameOverMenu.SetActive(false);
        levelsMenu.SetActive(false);
        gameTimeOutPanel.SetActive(false);
        difficultyMenu.SetActive(false);
        mainMenu.SetActive(true);
        AdsManager.SharedInstance.ShowInterstitialAds();
        AudioManager.SharedInstance.PlayMenuBGSound();

        SceneManager.LoadScene("UI_Scene");
    }

    public void OnPauseMenuResumeClicked()
    {
        AudioManager.SharedInstance.PlayButtonClickedSound();
        Time.timeScale = 1;
        // Shows the gameplay controller canvas again in case a game over or time out hid it.
        GamePlayController.SharedInstance.controllerCanvas.gameObject.SetActive(true);
        gamePausedMenu.SetActive(false);
    }
    #endregion


    #region GAME CLEAR MENU
    public void OnLevelClearPlayNextClicked()
    {

        AudioManager.SharedInstance.PlayButtonClickedSound();
        
        levelClearMenu.SetActive(false);

        // Advances only when the next level's key for the current difficulty is 1 and the current
        // level is below 9; otherwise the same level reloads. With difficulty 1, level 3 and
        // "_level14" set to 1, play moves to level 4; at level 9 it stays on 9.
        int levelnext = CurrentSelectedLevel + 1;
        int isNextLevelUnlocked = PlayerPrefs.GetInt("_level" + SharedInstance.CurrentDifficultyLevel + "" + levelnext, 0);

        if (isNextLevelUnlocked == 1 && CurrentSelectedLevel < 9)
        {
            CurrentSelectedLevel++;
        }
        SceneManager.LoadScene("Game_Play");
        AdsManager.SharedInstance.ShowInterstitialAds();

    }
    #endregion


    public void OnNoAdsClicked()
    {

    }

    public void OnRestoreClicked()
    {

    }


    #region LEVELS DRAWING
    /// <summary>
    /// Run from the component's context menu in the editor; creates numberOfLevels buttons named
    /// "1" to n, the names LevelView parses as level numbers.
    /// </summary>
    [ContextMenu("Init Levels")]
    void InitLevels()
    {
        GameObject level;
        for (int i = 0; i < numberOfLevels; i++)
        {
            level = Instantiate(levelPrefab, levelsParent);
            level.name = "" + (i + 1);
            level.transform.localScale = Vector3.one;
            level.transform.localPosition = Vector3.zero;
        }
    }
    #endregion

    #region LEVEL UNLOCK MEthods
    /// <summary>
    /// Remembers which locked level was tapped so the unlock video can open it.
    /// </summary>
    public void showLevelUnlockPanel(int n)
    {
        levelUnlockPanel.SetActive(true);
        videoLevelSelected = n;
    }
    public void OnLevelUnlockVideoButton()
    {
        AudioManager.SharedInstance.PlayButtonClickedSound();
        // When the handler runs, the level is unlocked for the current difficulty, selected and
        // loaded; videoLevelSelected is cleared so a stale number cannot be reused.
        AdsManager.SharedInstance.OnRewardedVideoCompleted = (int reward) =>
        {
            levelUnlockPanel.SetActive(false);
            // Saves the chosen level's unlock key before starting it, so it stays open on the menu.
            PlayerPrefs.SetInt("_level" + CurrentDifficultyLevel + "" + videoLevelSelected, 1);
            CurrentSelectedLevel = videoLevelSelected;
            videoLevelSelected = 0;
            OnLevelsMenuNextClicked();
        };
        AdsManager.SharedInstance.ShowRewardedVideoAds();
    }
    public void OnLevelUnlockBackButton()
    {
        AudioManager.SharedInstance.PlayButtonClickedSound();
        levelUnlockPanel.SetActive(false);
    }

    #endregion

    #region HealthOutPanelMethods
    public void OnHealthOutResumeButton()
    {
        AudioManager.SharedInstance.PlayButtonClickedSound();
        // The car is found by name from the selected level, so level 4 finds "car4"; restartLevel
        // then halves its hit budget and unpauses.
        AdsManager.SharedInstance.OnRewardedVideoCompleted = (int reward) =>
        {
            GameObject.Find("car" + CurrentSelectedLevel).GetComponent<CarHit>().restartLevel();
        };
        AdsManager.SharedInstance.ShowRewardedVideoAds();
    }
    #endregion
    #region TimeOutPanelMethods

    public void OnTimeOutResumeButton()
    {
        AudioManager.SharedInstance.PlayButtonClickedSound();
        AdsManager.SharedInstance.OnRewardedVideoCompleted = (int reward) =>
        {
            // Sets currentTime to 30 percent of time, so a time of 120 gives 36, then clears
            // timeOut, hides the panel and unpauses.
            GamePlayController.SharedInstance.currentTime = GamePlayController.SharedInstance.time * 0.3f;
            GamePlayController.SharedInstance.timeOut = false;
            gameTimeOutPanel.SetActive(false);
            GamePlayController.SharedInstance.controllerCanvas.gameObject.SetActive(true);
            Time.timeScale = 1;
        };
        AdsManager.SharedInstance.ShowRewardedVideoAds();

    }
    #endregion
}
