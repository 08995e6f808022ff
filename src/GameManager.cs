/*
 * Holds static game settings shared across scripts; Awake restores the stored language and its id
 * from PlayerPrefs.
 */
using UnityEngine;

[System.Serializable]
public class GameManager : MonoBehaviour {
	public static string SelectedLanguage;
	public static int LangID;
	public static bool isCop;
	public static string GameType;

	public void Awake () {
		// Brings back the language that ChangeLanguage stored.
		SelectedLanguage = PlayerPrefs.GetString ("SelectedLanguage");
		LangID = PlayerPrefs.GetInt ("LangID");
	}
}
