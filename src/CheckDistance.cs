/*
 * Shows the park button once the object that entered this trigger comes to rest, polling its
 * Rigidbody speed every frame, and hides the button when that object leaves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CheckDistance : MonoBehaviour {
	GameObject player;
	float playerSpeed;
	bool checkSpeed;
    public Button parkButton;
	int speed;

	// Use this for initialization
	void Start () {
		checkSpeed = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (checkSpeed) {
			// The cast truncates, so any speed below 1 counts as stopped.
			speed = (int)player.GetComponent<Rigidbody>().velocity.magnitude;
			print ("Speed car " + speed);
			if (speed == 0) {
				parkButton.gameObject.SetActive(true);
				checkSpeed = false;
			} 
		}  

	}

    void OnTriggerEnter (Collider col){
		player = col.gameObject;
		checkSpeed = true;
	}

	void OnTriggerExit (Collider col){
		checkSpeed = false;
		parkButton.gameObject.SetActive (false);
	}
}
