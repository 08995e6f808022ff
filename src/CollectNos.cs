/*
 * Boost pickup: when the player car enters, it sends the boost messages to the car and the main
 * camera, then hides its effect and disables its collider until ResetMe restores both.
 */
using UnityEngine;

[System.Serializable]
public class CollectNos : MonoBehaviour {
	public GameObject myEffect;
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	public virtual void OnTriggerEnter (Collider other) {
	if (other.collider.tag == "PlayerCar")
		{
			other.transform.root.gameObject.SendMessage("boosting");
			Camera.main.SendMessage("BoostingEffect");

			myEffect.SetActive(false);
			GetComponent<BoxCollider>().enabled = false;	
		}
	}
	
	public virtual void ResetMe(){
		myEffect.SetActive(true);
		GetComponent<BoxCollider>().enabled = true;	
	}

}
