/*
 * Loads the saved car selection index from PlayerPrefs into CarToSelect on Awake.
 */
using UnityEngine;

public class CarManager : MonoBehaviour {

	public GameObject[] CarInUse;
	public int CarToSelect;
	public GameObject[] CarSpecs;
	// Use this for initialization
	void Awake () {
		CarToSelect = PlayerPrefs.GetInt ("SelectedIndex");
	}
	
	public void NextCar () {
	
	}
}
