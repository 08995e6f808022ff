/*
 * Persists across scene loads and, at start, maps the saved quality name (Medium if none) to a
 * Unity quality level; the Set methods change the level without saving.
 */
using UnityEngine;

[System.Serializable]
public class QualityManager : MonoBehaviour {
		public string Quality;

	public void Awake () {
		DontDestroyOnLoad (gameObject);
	}


	public void Start () {
	if(PlayerPrefs.HasKey ("Quality"))
		Quality = PlayerPrefs.GetString ("Quality");
	else
		Quality = "Medium";

	// Names other than High, Medium or Low leave the current level unchanged.
	if(Quality == "High")
		QualitySettings.currentLevel = QualityLevel.Beautiful;
	if(Quality == "Medium")
		QualitySettings.currentLevel = QualityLevel.Fast;
	if(Quality == "Low")
		QualitySettings.currentLevel = QualityLevel.Fastest;
	}

	public void SetHighQuality (){
	QualitySettings.currentLevel = QualityLevel.Beautiful;
	}
	public void SetMediumQuality (){
	QualitySettings.currentLevel = QualityLevel.Fast;
	}
	public void SetLowQuality (){
	QualitySettings.currentLevel = QualityLevel.Fastest;
	}
}
