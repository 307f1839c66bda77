/*
 * Shows the des object when a collider enters this trigger and hides it when any collider leaves.
 */
using UnityEngine;

public class Parking : MonoBehaviour 
{

	public GameObject des;
	// Use this for initialization
	void Start () 
	{
	}

    void OnTriggerEnter(Collider col)
    {
        des.SetActive(true);
    }

    void OnTriggerExit(Collider col)
    {
        des.SetActive(false);
    }
}
