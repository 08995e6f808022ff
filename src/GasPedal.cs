/*
 * Feeds gas-pedal presses into the meter and plays the car's start animation. Pressing sets
 * padelShift and isAccel and plays CarStart forward. Releasing clears those flags and isTriggered.
 */
using UnityEngine;
using System.Collections;

public class GasPedal : MonoBehaviour {

	bool pressing;
	public MeterScript myMeter;
	public FF_DragCarController Player;
	bool once;

	// Use this for initialization
	void Start () {
		Player = GameObject.FindWithTag("Player").GetComponent<FF_DragCarController>();
        StartCoroutine(FakeStart());
	}


	void OnPress(bool isPressed)
	{
		if (isPressed) {
			
			if(once == false){
				once = true;
			}
			myMeter.padelShift = true;
			myMeter.isAccel = true;
			Player.Anim.GetComponent<Animation>()["CarStart"].speed = 3;
			Player.Anim.GetComponent<Animation> ().Play ("CarStart");
		} else {
			myMeter.isTriggered = false;
			myMeter.padelShift = false;
			myMeter.isAccel = false;
			// Starting at the clip's end with a negative speed plays CarStart in reverse.
			Player.Anim.GetComponent<Animation>()["CarStart"].normalizedTime = 1;
            Player.Anim.GetComponent<Animation>()["CarStart"].speed = -3;
            Player.Anim.GetComponent<Animation>().Play("CarStart");
		}

	}

	void NoPress()
	{
		pressing = false;
	}


      IEnumerator FakeStart()
    {
        // Holds the pedal down for 0.2 seconds right after Start, then clears the same meter flags
        // a real release does, without touching the animation.
        myMeter.padelShift = true;
        myMeter.isAccel = true;

        yield return new WaitForSeconds(0.2f);

        myMeter.padelShift = false;
        myMeter.isAccel = false;
        myMeter.isTriggered = false;


    }
}
