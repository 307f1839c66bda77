/*
 * Counts how many collisions the car may still take, sets that count from the difficulty, mirrors
 * it on the gameplay health slider and pauses the game with UIManager.ShowGameOver when it runs
 * out. restartLevel resumes play with a smaller budget.
 */
using UnityEngine;

public class CarHit : MonoBehaviour {
    public int health;
    public int maxHealth;
    // Use this for initialization
    void Start () {
        // Difficulty 1, 2 and 3 give 3, 2 and 1 hits; any other value keeps the health set on the
        // component.
        int diff = UIManager.SharedInstance.CurrentDifficultyLevel;
        if(diff == 1)
        {
            health = 3;
        }else if(diff == 2)
        {
            health = 2;
        }else if(diff == 3)
        {
            health = 1;
        }

        maxHealth = health;
        GamePlayController.SharedInstance.healthSlider.maxValue = health;
        GamePlayController.SharedInstance.healthSlider.value = health;
        print("Car hit and assigning health bar");
    }
	
	void OnCollisionEnter()
    {
        AudioManager.SharedInstance.PlayLevelButtonSound();
        health--;
        if (health <= 0)
        {
            Time.timeScale = 0;
            GamePlayController.SharedInstance.controllerCanvas.gameObject.SetActive(false);
            UIManager.SharedInstance.ShowGameOver();

        }else
        {
            print("Car Collided");
            GamePlayController.SharedInstance.healthSlider.value = health;
        }
    }
    public void restartLevel()
    {
        // Each revive halves the budget, rounding down: 3 becomes 1, 2 becomes 1, and 1 becomes 0,
        // so the next hit ends the run.
        maxHealth = (int)Mathf.Floor(maxHealth / 2f);
        health = maxHealth;
        GamePlayController.SharedInstance.healthSlider.maxValue = health;
        GamePlayController.SharedInstance.controllerCanvas.gameObject.SetActive(true);
        UIManager.SharedInstance.gameOverMenu.SetActive(false);
        Time.timeScale = 1;
    }
}
