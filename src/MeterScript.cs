using UnityEngine;
using System.Collections;

public class MeterScript : MonoBehaviour {

	public float MeterSpeed = 70f;
	public bool isAccel;
	public bool padelShift;
	public bool isTriggered;
	public UISprite GasFill;
	public float MeterUpSpeed = 70f;
	public float NosMultiplier = 1f;
	public Transform Needle;
	public float RPMNeedleRotation;
	public float shiftDelay = 0.4f;
	public int currentGear;
	public bool changingGear;
	public float fill_diff = 0.003475f;

	void Update () {
		if (isAccel && !changingGear) {
			RPMNeedleRotation = RPMNeedleRotation + MeterSpeed * Time.deltaTime;
			MoveNeedle ();
		}
		// As on the opponent's meter, the needle only falls while the fill is above its 0.25 rest level.
		else if (GasFill.fillAmount > 0.25f) {
			RPMNeedleRotation = RPMNeedleRotation - MeterSpeed * Time.deltaTime;
			MoveNeedle ();
		}
	}

	void MoveNeedle () {
		Needle.eulerAngles = new Vector3 (Needle.eulerAngles.x, Needle.eulerAngles.y, -RPMNeedleRotation);
		GasFill.fillAmount = 0.25f + RPMNeedleRotation * fill_diff;
	}

	public void ShiftNow (int gear) {
		currentGear = gear;
		StartCoroutine (ShiftGears ());
	}

	IEnumerator ShiftGears () {
		// The needle drops while the gear changes.
		changingGear = true;
		yield return new WaitForSeconds (shiftDelay);
		changingGear = false;
	}

	public void NOS_Effect () {
		// Set from MeterUpSpeed each time, so repeated calls don't compound and 1 gives the old rate back.
		MeterSpeed = MeterUpSpeed * NosMultiplier;
	}
}
