/*
 * Times laps for an AI car that drives through objects tagged lap, and records its finish. OnGUI
 * turns the seconds since startTimer into minutes and seconds. Entering the lap trigger copies
 * that value as the last lap, adds the path length back through cD.dists and counts couter down.
 * When couter reaches 0, laper brakes and disables the car's AIC driver and appends its name and
 * lap time to the shared rl tables.
 */
using UnityEngine;
using UnityEngine.UI;

public class aitimer : MonoBehaviour {

	int startTimer;
	public calculatedist cD;
	public int Timer;
	public int roundedTimer;
	public string Current;
	public int displaySeconds;
	public int displayMinutes;
	public string Last;
	public int LastMinutes;
	public int LastSeconds;
	public string Best;
	public int BestMinutes;
	public int BestSeconds;
	public int Lastlap;
	public Font font;
	public ranksinlap rl;
	public int ailap;
	public int count;
	public int total = 2;
	public string displaytime;
	public int couter;
    // Use this for initialization
    void Start () {
		ailap = 1;
       total = PlayerPrefs.GetInt("TotalLap");
        couter = total;
    }

	void OnTriggerExit(Collider car){
		if (car.gameObject.tag == "lap") {
			// Timing restarts when the car leaves the line, so a lap is measured from that exit to
			// the next entry.
			startTimer = (int)Time.time;
		}
	}
	public void reset()
	{
		startTimer = (int)Time.time;
	}
	void OnTriggerEnter(Collider car){
		if (car.gameObject.tag == "lap") {
			couter = couter - 1;
			LastMinutes = displayMinutes;
			LastSeconds = displaySeconds;
			Lastlap = (LastMinutes * 60) + LastSeconds;
			displaytime = string.Format("{0:00}:{1:00}",LastMinutes,LastSeconds);
			cD.dists ();
			if (ailap != total) {
				increase ();
			}
			laper ();
		}

	}
	void increase()
	{
		ailap = ailap + 1;
	}


	// Update is called once per frame
	void Update () {


	}

	void laper()
	{
		if(couter == 0)
		{

			GetComponent<AIC> ().FrontLeftWheelCollider.brakeTorque = 2500f;
			GetComponent<AIC> ().FrontRightWheelCollider.brakeTorque = 2500f;
			GetComponent<AIC>().enabled = false;
			rl.rank [rl.incre] = gameObject.name;
			rl.time [rl.incre] = displaytime;
			rl.incre++;
		}
	}


	public void save()
	{
		LastMinutes = displayMinutes;
		LastSeconds = displaySeconds;
		Lastlap = (LastMinutes * 60) + LastSeconds;
	}

	void OnGUI() {

		float guiTime = Time.time - startTimer;
		Timer = (int)guiTime;
		roundedTimer = Mathf.CeilToInt(Timer);
		// Example: 125 seconds since startTimer gives 2 minutes and 5 seconds, shown as 02:05.
		displaySeconds = roundedTimer % 60;
		displayMinutes = roundedTimer / 60;
		Current = string.Format("{0:00}:{1:00}",displayMinutes,displaySeconds);
		Last = string.Format("{0:00}:{1:00}",LastMinutes,LastSeconds);

		// A best of 00:00 counts as unset, so the first finished lap, say 65 seconds, sets the
		// best to 01:05.
		if (Lastlap < BestMinutes * 60 + BestSeconds || BestMinutes * 60 + BestSeconds == 0) {

			BestMinutes = LastMinutes;
			BestSeconds = LastSeconds;
		}
		Best = string.Format("{0:00}:{1:00}",BestMinutes,BestSeconds);
	}

}
