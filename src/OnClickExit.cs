/*
 * Quits the running application when its OnClick method is invoked.
 */
using UnityEngine;

[System.Serializable]
public class OnClickExit : MonoBehaviour {
	
	public void Start () {
	}

	public void OnClick () {
		Application.Quit();
	}
}
