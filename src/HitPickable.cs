/*
 * Touching a marker tagged "green" at that moment advances the controller's marker sequence and
 * hides the marker; other tags only log.
 */
using UnityEngine;

public class HitPickable : MonoBehaviour {

	public Material green;
	// Use this for initialization
	void Start () {

	}

	void OnTriggerEnter(Collider col)
	{
		print ("Trigger called");
		if (gameObject.tag == "green") {
			GamePlayController.SharedInstance.nextPickable ();
			gameObject.SetActive (false);
			print ("Pickable disabled");
		}
		print ("Out of trigger");
	}
}
