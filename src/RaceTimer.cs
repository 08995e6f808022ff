/*
 * Counts elapsed time from StartNow while start is true, showing it on a label each frame, and on
 * StopTimer keeps the lowest millisecond time in MissionTime for Mission, Multiplayer and
 * TimeTrial games.
 */
using UnityEngine;

[System.Serializable]
public class RaceTimer : MonoBehaviour {
	
	public float timecount;
	private float starttime;
	private string timeCounter;
	
	public bool start;
	
	public int TimeMiliSec;
	public UILabel myTimerLabel;
	
	// Use this for initialization
	public void Start () {
	}
	
	public void StartNow(){
		start = true;
		starttime = Time.time;
	}
	
	// Update is called once per frame
	public void Update () {
		
			if (start == true){
			    timecount = Time.time-starttime;
			
		    	int iMinutes = (int)Mathf.Floor (timecount / 60);
				int iSeconds = (int)(timecount % 60);
				// Tenths of a second: 83.47 s gives minutes 1, seconds 23, fraction 4, shown as
				// 01:23:04.
				int iFraction = (int)((timecount*10) % 10);
				
				TimeMiliSec = (int)(timecount * 1000);
		    	timeCounter = string.Format ("{0:00}:{1:00}:{2:00}", iMinutes, iSeconds, iFraction);     
		    	myTimerLabel.text = timeCounter;
		    }
	}
	
	public void StopTimer () {
			start = false;
			
			if(GameManager.GameType == "Mission" || GameManager.GameType =="Multiplayer" || GameManager.GameType =="TimeTrial")
			{
				// A stored time is overwritten only when the new one is lower.
				if(PlayerPrefs.HasKey("MissionTime")){
					if(TimeMiliSec < PlayerPrefs.GetInt("MissionTime"))
						PlayerPrefs.SetInt("MissionTime",TimeMiliSec);
				}
				else
					PlayerPrefs.SetInt("MissionTime",TimeMiliSec);
			}

	}
}
