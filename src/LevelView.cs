/*
 * Drives one level button in the level menu. Its number comes from the object's name, which
 * UIManager.InitLevels sets to "1", "2" and so on. Its sprite shows whether the PlayerPrefs key
 * for the current difficulty and that level holds 1; for example, difficulty 2 and level 5 read
 * "_level25".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelView : MonoBehaviour
{
    int levelNumber;
    public Sprite locked;
    public Sprite unlocked;

    // Use this for initialization
    void Start ()
    {
        // Opens level 1 in all three difficulties before the sprite is chosen.
        PlayerPrefs.SetInt("_level11", 1);
        PlayerPrefs.SetInt("_level21", 1);
        PlayerPrefs.SetInt("_level31", 1);

        levelNumber = int.Parse(transform.name);

        setLevelValues();
    }

    void OnEnable()
    {
        setLevelValues();
    }

    public void OnLevelSelected()
    {
        AudioManager.SharedInstance.PlayLevelButtonSound();
        // The sprite doubles as the lock flag, so a button showing neither sprite does nothing.
        if (gameObject.GetComponent<Button>().image.sprite == unlocked)
        {
            UIManager.SharedInstance.CurrentSelectedLevel = levelNumber;
            UIManager.SharedInstance.OnLevelsMenuNextClicked();
        }
        else if (gameObject.GetComponent<Button>().image.sprite == locked)
        {
            UIManager.SharedInstance.showLevelUnlockPanel(levelNumber);
        }

    }


    void setLevelValues()
    {
        int isLevelunlocked = PlayerPrefs.GetInt("_level" + UIManager.SharedInstance.CurrentDifficultyLevel + "" + int.Parse(transform.name), 0);

        Button button = gameObject.GetComponent<Button>();

        if (isLevelunlocked == 1)
        {
            button.image.sprite = unlocked;
        }
        else
        {
            button.image.sprite = locked;
        }
    }
}
