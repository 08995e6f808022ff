/*
 * Destroys its own game object when ResetNow is called.
 */
using UnityEngine;

[System.Serializable]
public class ResetChild : MonoBehaviour {
		
    	public void Start () {
		
    	}
		
    	public void ResetNow(){
    		Destroy(gameObject);
    	}
}
