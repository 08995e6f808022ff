using UnityEngine;

[System.Serializable]
public class BoostEffect : MonoBehaviour {
	public string Anim;

	// Sent to the main camera by a nitro pickup.
	public virtual void BoostingEffect (){
		GetComponent<Animation>().Play (Anim);
	}
}
