using UnityEngine;

public class CreditManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	

	public void UpdateCredits()
	{
		// Only logs an empty line; no credit value is read or changed here.
		Debug.Log(string.Empty);
	}
}
