/*
 * Resets every object listed in nosChilds by calling ResetMe on its CollectNos component.
 */
using UnityEngine;

[System.Serializable]
public class NosManager : MonoBehaviour {
	public GameObject[] nosChilds;

	public void Start () {
	}

	public void ResetAll () {
		foreach (GameObject nosChild in nosChilds)
			nosChild.GetComponent<CollectNos>().ResetMe();
	}
}
