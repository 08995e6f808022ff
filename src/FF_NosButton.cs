/*
 * Runs a one-shot nitrous boost for the player car. The button hides itself in Awake when the car
 * has no NOS level. A click while the car moves starts the boost. FixedUpdate then drains a needle
 * and fill bar and holds the meter's NOS multiplier at 1.01 until the bar empties, when everything
 * is reset and the button hides.
 */
using UnityEngine;

public class FF_NosButton : MonoBehaviour {
	bool Clicked; 
	public FF_DragCarController Player;
	float nosLevel;
	public UISprite Fillbar;
	public GameObject Rays;
	public float FillSpeed;
	public bool StartNos;
	public Transform Needle;
	public float NeedleRotation;
	public float needleSpeed;
	public MeterScript myMeter;
	public float fill_diff = 100f;
	public AudioClip NosAudio;

	// Use this for initialization
	void Awake () {
		Player = GameObject.FindWithTag ("Player").GetComponent<FF_DragCarController> ();
		nosLevel = Player.NosLevel;
		if (nosLevel == 0) {
			this.gameObject.SetActive (false);
			Debug.Log ("NoLevel");
		}

	}


	void OnClick()
	{
		if (Player.move && !Clicked) {
			StartNos = true;
			GetComponent<Animation>()["NosClick"].speed = 1.5f;
			GetComponent<Animation>().Play("NosClick");
			Rays.SetActive (true);
			GetComponent<AudioSource>().PlayOneShot(NosAudio);
			Clicked = true;
			Player.NosStarted = true;
			Debug.Log ("Clicked");
		}
	}

	void FixedUpdate()
	{
		if(StartNos && Fillbar.fillAmount > 0.104f)
		{
            myMeter.NosMultiplier = 1.01f;
            myMeter.NOS_Effect();
            NeedleRotation-=needleSpeed*Time.deltaTime;
            Needle.transform.eulerAngles=new Vector3(Needle.transform.eulerAngles.x,Needle.transform.eulerAngles.y,-NeedleRotation);
			// With fill_diff 100, a NeedleRotation of 0.0005 shows 0.09 + 0.05 = 0.14. The boost
			// ends once the rotation falls below 0.0001.
			Fillbar.fillAmount = 0.09f + NeedleRotation*fill_diff;
			if(Fillbar.fillAmount < 0.1f){
				StartNos = false;
				Player.NosStarted = false;
				GetComponent<AudioSource>().mute=true;
				myMeter.NosMultiplier = 1f;
				myMeter.NOS_Effect();
				this.gameObject.SetActive (false);
			}
		}
	}


}
