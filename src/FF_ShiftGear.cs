/*
 * Moves the player up one gear per click while the car moves, up to MaxGears. It tells the meter
 * to shift and then briefly disables its own collider.
 */
using UnityEngine;
using System.Collections;

public class FF_ShiftGear : MonoBehaviour {

	public int currentGear;
	public MeterScript myMeter;
	public float shiftDelay;
	public int MaxGears;
	public FF_DragCarController Player;
	public bool Notclicable;


	// Use this for initialization
	void Start () {
		Player = GameObject.FindWithTag ("Player").GetComponent<FF_DragCarController> ();
	}

	void OnClick()
	{
		if (Player.move && !Notclicable) {
			if (currentGear < MaxGears) {
	
				currentGear++;
				myMeter.ShiftNow (currentGear);
				StartCoroutine (ChangeGear ());
	
			}
		}
	}

	IEnumerator ChangeGear()
	{
		// With the collider off, no click reaches this button for shiftDelay seconds.
		GetComponent<BoxCollider> ().enabled=false;
		
		yield return new WaitForSeconds (shiftDelay);
		
		GetComponent<BoxCollider> ().enabled = true;

	}

}
