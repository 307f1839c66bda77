using UnityEngine;

public class Levels : MonoBehaviour {

	private Vector3 source;
	private Vector3 destination;
	private Vector3[] pickables;

	private GameObject car;
	private int curLevel;

	// Use this for initialization
	void Start () 
	{
		curLevel = UIManager.SharedInstance.CurrentSelectedLevel;
		// The car is looked up by a tag of "car" plus curLevel.
		car = GameObject.FindGameObjectWithTag ("car"+ curLevel);
	}

	// Update is called once per frame
	void Update () {
		
	}
}
