/*
 * Runs a timed parking level. It reads the selected level from UIManager, poses the named car and
 * parking plane from the level object's child transforms, spawns the marker cubes and counts down
 * the clock. Markers are visited in child order: HitPickable calls nextPickable when a green cube
 * is touched, which turns the yellow preview green and spawns the next child's cube as yellow.
 * Timing out, pausing and winning each set Time.timeScale to 0 and hide the controller canvas. A
 * static instance set in Awake lets other scripts reach the controller.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityRandom = UnityEngine.Random;
using SRandom = System.Random;


public class GamePlayController : MonoBehaviour
{
    /// <summary>
    /// Marker counter: the cube currently shown yellow sits at level child curPick + 2, so the
    /// counter runs from 1 up to noOfPickables - 2.
    /// </summary>
    int curPick;
    /// <summary>
    /// Camera number cycled from 1 to 3 by changeCamera; the numbered camera buttons do not update
    /// it.
    /// </summary>
    int  curCam;
    // The total time for the level.
    public float time;

    // The current time left until the leve timed out.
    public float currentTime;

    // The main game play controlls.
    public GameObject parkingPlane;
    public GameObject controllerCanvas;
    public Slider healthSlider;
    public Camera rccCamera;

    // Level Timer.
    public Text timeText;

    // The flag indicating whether the level has timed out.
    public bool timeOut;
    private GameObject curCar, curPickable;



    /// <summary>
    /// Refernce to the camera buttons, used to display which camera is active.
    /// </summary>
    private int currentCamera;
    /// <summary>
    /// Indexed 0 to 3, one per camera button; newCamPosition makes only the selected one opaque.
    /// </summary>
    public Image[] camButtons;



    public GameObject cube;
    int curLevel;
    /// <summary>
    /// Child count minus the car and parking slots; marker children are 2 through noOfPickables,
    /// and the last child, at noOfPickables + 1, is switched on separately.
    /// </summary>
    int noOfPickables;

    /// <summary>
    /// All the game play scenes.
    /// </summary>
    public GameObject[] _levels;



    /// <summary>
    /// Refernce to the bottom two buttons to change controll logic.
    /// </summary>
    public Button forward, backward, togl;
    public Sprite fwd, bwd;


    // Refernce to the randomPickable materials.
    public Material green, yellow;


    // The singleton of the game play controller transform.
    private static GamePlayController _instance;
    public static GamePlayController SharedInstance
    {
        get { return _instance; }
    }

    // Awake function from Mono.
    void Awake()
    {
        // The first controller becomes the shared instance; any later copy destroys its own
        // GameObject.
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            DestroyImmediate(this.gameObject);
        }
        // Points the RCC camera at the scene object named "car" plus the selected level number,
        // e.g. "car3".
        enableCurrentLevelCar();
    }


    // Start function from Mono.
   
    private void Start()
    {
        timeOut = false;
        currentCamera = 0;
        UIManager.SharedInstance.mainMenu.SetActive(false);
        UIManager.SharedInstance.difficultyMenu.SetActive(false);
        UIManager.SharedInstance.levelsMenu.SetActive(false);
        curLevel = UIManager.SharedInstance.CurrentSelectedLevel;
        // curLevel is 1-based. With 7 children, noOfPickables is 5: markers sit at children 2 to
        // 5, and child 6 is enabled in setLevelValues.
        noOfPickables = _levels[curLevel - 1].transform.childCount - 2;
        print("Total number of pickables are " + noOfPickables);
        setLevelValues();
        UIManager.SharedInstance.HideLoadingPanel();
        controllerCanvas.gameObject.SetActive(true);
        forward.gameObject.SetActive(true);
        forward.interactable = true;
        backward.interactable = false;
        backward.gameObject.SetActive (false);

        // Restores normal speed, because timeout, pause and win all leave timeScale at 0.
        Time.timeScale = 1f;
    }

    private void Update()
    {
        if(timeOut == false)
        {
            // The round ends once one second or less remains; outOfTime sets timeOut, so it fires
            // only once.
            if(currentTime > 1f)
            {
                currentTime -= Time.deltaTime;
                timeText.text = formatTime(currentTime);
            }
            else
            {
                outOfTime();
            }
        }
    }

    string formatTime(float t)
    {
        // E.g. 125.7 seconds gives m = 2 and s = 5, formatted "02:05"; the leading "0" is a fixed
        // prefix, not padding.
        int m = (int)(t / 60);
        int s = (int)(t % 60);
        return "0" + m +":"+ s.ToString("00");
    }
    void outOfTime()
    {
        AudioManager.SharedInstance.PlayGameOverSound();
        timeOut = true;
        Time.timeScale = 0f;
        controllerCanvas.gameObject.SetActive(false);
        UIManager.SharedInstance.gameTimeOutPanel.SetActive(true);
        AdsManager.SharedInstance.ShowAds();
    }



    /// <summary>
    /// Recolours the yellow preview green so it becomes collectible, then spawns the next marker
    /// child as the new yellow preview, until child noOfPickables has been spawned.
    /// </summary>
    public void nextPickable()
	{
        curPickable.GetComponent<Renderer> ().material = green;
        curPickable.tag = "green";
        // E.g. with noOfPickables 5, curPick goes from 1 to 2 to 3, spawning children 4 and 5; at
        // 3 the guard fails and only the recolour happens.
        if (curPick < noOfPickables-2)
        {
            curPick++;
            curPickable = Instantiate(cube, _levels[curLevel-1].transform.GetChild(curPick + 2).gameObject.transform.position, _levels[curLevel -1].transform.GetChild(curPick + 2).gameObject.transform.rotation);
            curPickable.GetComponent<Renderer>().material = yellow;
            curPickable.tag = "yellow";
        }
    }



	private void enableCurrentLevelCar()
	{
		int level = UIManager.SharedInstance.CurrentSelectedLevel;
		rccCamera.GetComponent<RCCCarCamera> ().playerCar = GameObject.Find ("car" + level).transform;
	}

	public void OnPauseGameClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();

		Time.timeScale = 0f;
		controllerCanvas.gameObject.SetActive (false);
		UIManager.SharedInstance.gamePausedMenu.SetActive(true);
        AdsManager.SharedInstance.ShowVideoInterstitialAds();
    }

	private void setLevelValues()
    {
		AudioManager.SharedInstance.PlayGamePlayBGSound();
        int level = curLevel - 1;
		// Enables the level's last child, whose index is childCount - 1.
		_levels [level].transform.GetChild (noOfPickables+1).gameObject.SetActive (true);

        // Entering values for this level.
        time = ((noOfPickables-1) * 25) + 20;
        // The limit allows 25 seconds per marker plus 20; noOfPickables 5 means 4 markers and 120
        // seconds, shown as 02:00.
        currentTime = time;



        // Entering the car placer for this level 
        curCar = GameObject.Find ("car"+curLevel);
		// Child 0 supplies the car's start pose and child 1 the parking plane's; each child's
		// local position and rotation are applied as world values.
		curCar.transform.position = _levels [level].transform.GetChild (0).transform.localPosition;
		curCar.transform.rotation = _levels [level].transform.GetChild (0).transform.localRotation;

		// Entering the parking medium for this level.
		parkingPlane.transform.position = _levels [level].transform.GetChild (1).transform.localPosition;
		parkingPlane.transform.rotation = _levels [level].transform.GetChild (1).transform.localRotation;

        curCar.GetComponent<RCCCarControllerV2>().canControl = true;
        curCar.GetComponent<RCCCarControllerV2>().KillOrStartEngine();
        rccCamera.GetComponent<RCCCamManager>().enabled = true;
        curCam = 1;
		rccCamera.GetComponent<RCCCamManager> ().ChangeCamera (curCam);
		// The marker at child 2 starts green and child 3 yellow; curPickable ends up holding the
		// yellow one for nextPickable.
		curPick = 1;
				
        // Entering pickable 1.
		curPickable = Instantiate(cube, _levels[level].transform.GetChild (curPick +1).gameObject.transform.position, _levels[level].transform.GetChild (curPick +1 ).gameObject.transform.rotation);
		curPickable.GetComponent<Renderer>().material = green;
		curPickable.tag = "green";
		curPickable = Instantiate(cube, _levels[level].transform.GetChild (curPick + 2).gameObject.transform.position, _levels[level].transform.GetChild (curPick + 2 ).gameObject.transform.rotation);
		curPickable.GetComponent<Renderer>().material = yellow;
		curPickable.tag = "yellow";
	}

    public void gameWin()
    {
        int curlevel = UIManager.SharedInstance.CurrentSelectedLevel;
        Time.timeScale = 0f;
        controllerCanvas.gameObject.SetActive(false);
        UIManager.SharedInstance.ShowGameClear();
        print("current Level playerpref is" + PlayerPrefs.GetInt("_level" + UIManager.SharedInstance.CurrentDifficultyLevel + string.Empty + UIManager.SharedInstance.CurrentSelectedLevel, 0));
        print("Current level played is" + curlevel);

        // The key is "_level" + difficulty + level, e.g. "_level23" for difficulty 2 and level 3;
        // only when this level's flag is 1 is the next level's flag set to 1, so unlocks chain
        // from an unlocked level.
        if (PlayerPrefs.GetInt("_level" + UIManager.SharedInstance.CurrentDifficultyLevel + string.Empty + curlevel, 0) == 1)
        {
            print("Current level " + curlevel);
            curlevel = curlevel + 1;
            print("Game win increment next level");
            print("Next Level " + curlevel);
            PlayerPrefs.SetInt("_level" + UIManager.SharedInstance.CurrentDifficultyLevel + string.Empty + curlevel, 1);
        }
    }



    // 1 STAND.
    public void camera01()
	{
        AudioManager.SharedInstance.PlayButtonClickedSound();
        rccCamera.GetComponent<RCCCamManager> ().ChangeCamera (1);
        newCamPosition(0);
    }

	// 2 BUMPER.
	public void camera02()
	{
        AudioManager.SharedInstance.PlayButtonClickedSound();
		rccCamera.GetComponent<RCCCamManager> ().ChangeCamera (2);
        newCamPosition(1);
    }

	// 3 HOOD.
	public void camera03()
	{
        AudioManager.SharedInstance.PlayButtonClickedSound();
		rccCamera.GetComponent<RCCCamManager> ().ChangeCamera (3);
        newCamPosition(2);
    }

	// 4 CIRCLING.
	public void camera04()
	{
        AudioManager.SharedInstance.PlayButtonClickedSound();
		rccCamera.GetComponent<RCCCamManager> ().ChangeCamera (4);
        newCamPosition(3);
    }

	public void changeCamera()
	{
		curCam++;
		// Cycles 1, 2, 3 and back to 1, skipping camera 4, and leaves the button highlight
		// unchanged.
		if (curCam > 3) {
			curCam = 1;
		}
		rccCamera.GetComponent<RCCCamManager> ().ChangeCamera (curCam);
	}

    private void newCamPosition(int camPos)
    {
        // Color is a struct, so each button's colour is copied, its alpha edited and the copy
        // assigned back; the old button goes to alpha 0 before the new one turns opaque.
        var tempColor = camButtons[currentCamera].color;
        tempColor.a = 0f;
        camButtons[currentCamera].color = tempColor;
        currentCamera = camPos;
        tempColor = camButtons[currentCamera].color;
        tempColor.a = 1f;
        camButtons[currentCamera].color = tempColor;
    }
	public void parkButton()
	{
		// A press of the park button counts as a level win, freezing time and showing the clear
		// screen.
		gameWin ();
	}
    public void toggleControl()
    {
        // The toggle's sprite holds the state: fwd swaps to showing the backward button, bwd swaps
        // back, and any other sprite does nothing.
        if(togl.image.sprite == fwd)
        {
            togl.image.sprite = bwd;
            backward.gameObject.SetActive(true);
            backward.interactable = true;

            forward.interactable = false;
            forward.gameObject.SetActive(false);
        }
        else if(togl.image.sprite == bwd)
        {
            togl.image.sprite = fwd;
            forward.gameObject.SetActive(true);
            forward.interactable = true;

            backward.interactable = false;
            backward.gameObject.SetActive(false);
        }
    }
}
