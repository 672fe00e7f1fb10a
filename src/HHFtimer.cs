using UnityEngine;

public class HHFtimer : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	// Update is called once per frame
	void Update () {
		// Counting stops at zero, though the last frame can leave it slightly negative.
		if(pubvar.timeRemaining>0){
			pubvar.timeRemaining -= Time.deltaTime;
		}
		
	}
	
	public bool TestXOver(){
		if(pubvar.timeRemaining<=0){
			return true;
		}
		return false;	//no over
	}
	
	public string timeStr(float timenum){
		int min = (int)(timenum / 60);
		// Example: 125.7 gives "02:05".
		int sec = (int)(timenum % 60);
		string ss = min.ToString("00") + ":" + sec.ToString("00");
		return ss;
	}
	
}
