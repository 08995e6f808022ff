/*
 * On click, sends the method name in msg to Parent.
 */
using UnityEngine;

[System.Serializable]
public class OnClickMsg : MonoBehaviour {
		
		public string msg = "";
		public GameObject Parent;

	public void OnClick(){
		Parent.SendMessage(msg);

	}
}
