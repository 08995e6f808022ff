/*
 * Plays the named animation on enable, but only while GameManager.isCop is set.
 */
using UnityEngine;

[System.Serializable]
public class CopCheck : MonoBehaviour {
	public string Anim;
	
	public virtual void OnEnable (){
		if (GameManager.isCop)
			GetComponent<Animation>().Play (Anim);
	}
}
