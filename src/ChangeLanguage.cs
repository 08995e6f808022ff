/*
 * Checks its toggle when GameManager's language matches this button, and on click saves this
 * button's language name and ID to PlayerPrefs and GameManager.
 */
using UnityEngine;

[System.Serializable]
public class ChangeLanguage : MonoBehaviour {
	public string myLang;
	public int myID;
	public UIToggle myToggle;


	public virtual void OnEnable (){
		// A match on either the name or the ID is enough to check the toggle.
		if (GameManager.SelectedLanguage == myLang || GameManager.LangID==myID)
			myToggle.isChecked = true;
		else myToggle.isChecked = false;
	}
	
	public virtual void OnClick (){
		PlayerPrefs.SetString("SelectedLanguage", myLang);
		GameManager.SelectedLanguage = myLang;

		PlayerPrefs.SetInt("LangID",myID);
		GameManager.LangID=myID;

		myToggle.isChecked = true;
	}
}
