/*
 * For each accepted gear click, plays the first named animation on CamTarget on layer 1 at the set
 * speed. It counts its own gears up to four and skips clicks that the sibling FF_ShiftGear marks
 * unclickable.
 */
using UnityEngine;

public class GearEffect : MonoBehaviour {

	public Transform CamTarget;
	int currentGear;
	int maxGear = 4;
	public float speed = 0.8f;
	public string[] anims;
	public FF_DragCarController Player;

	// Use this for initialization

	void Awake () {
	
		Player = GameObject.FindWithTag ("Player").GetComponent<FF_DragCarController> ();
	}

	void OnClick()
	{

		if (Player.move  && !this.gameObject.GetComponent<FF_ShiftGear>().Notclicable && currentGear < maxGear) {

			CamTarget.GetComponent<Animation> () [anims [0]].layer = 1;
			CamTarget.GetComponent<Animation> () [anims [0]].speed = speed;	
			CamTarget.GetComponent<Animation> ().Play (anims [0]);
			currentGear++;

		}
	
	}

}
