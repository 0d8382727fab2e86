/*
 * Counts the player's laps, shows the speed and lap number, and ends the player's race. Each entry
 * into a lap-tagged trigger lowers counter, calls lT.save and lT.reset, restarts dC's checkpoint
 * walk, updates ranks through rK and calls winner. When counter reaches 0, winner stops the car,
 * records the finish in the rL tables shared with aitimer and saves the level's best time. From
 * then on, OnGUI writes the reward for the player's rank.
 */
using UnityEngine;
using UnityEngine.UI;


public class lapmanager : MonoBehaviour {

	public int counter;
	/// <summary>
	/// The field is static, so it survives a scene load; Start puts it back to 1.
	/// </summary>
	public static int lap = 1;
	public int totalLap = 2;
	public Text LapTimer;
	public GUIStyle guiStyle;
	public lapTimer lT;
	public int vehiclespeeds;
	public Text CurrentSpeed;
	public Font font;
	public RCCCarControllerV2 cc2;
	public ranksinlap rL;
	public democheck dC;
	public string total;
	public bool enable;
	public ranking rK;
	public Text unit;
	public int LevelMony;
	public int currentLevel;
	// Use this for initialization
	void Start () {
		lap = 1;
		totalLap = PlayerPrefs.GetInt ("TotalLap");
		counter = totalLap;
	}

	// Update is called once per frame
	void Update () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		vehiclespeeds = (int)cc2.speed;
		CurrentSpeed.text = vehiclespeeds.ToString ();
	}

	void incre()
	{
		lap = lap + 1;
	}

	void winner(){
		if (counter == 0) {
			GetComponent<RCCCarControllerV2> ().RearLeftWheelCollider.brakeTorque = 5000f;
			GetComponent<RCCCarControllerV2> ().RearRightWheelCollider.brakeTorque = 5000f;
			GetComponent<wrongway> ().enabled = false;
			GetComponent<RCCCarControllerV2> ().enabled = false;
			rL.rankingCollection.SetActive (true);
			int minutes,seconds; 
			// Example: an lT.total of 125.2 rounds up to 126 and is shown as 02:06.
			int raceSeconds = Mathf.CeilToInt(lT.total);
			seconds = raceSeconds % 60;
			minutes = raceSeconds /60;
			total = string.Format("{0:00}:{1:00}",minutes,seconds);
			// rL.incre is the next free slot, and AI cars fill the same tables, so entries are
			// stored in the order the cars finish.
			rL.rank [rL.incre] = gameObject.name;
			rL.time [rL.incre] = total;
			rL.incre++;
			enable = true;
			currentLevel = PlayerPrefs.GetInt("CurrentLevel");

			// CurrentLevel 1 to 9 selects the key LevelNBest; any other value saves no best time.
			switch (currentLevel) {

			case 1: lT.best ();
				print (lT.Best);
				PlayerPrefs.SetString ("Level1Best", GetComponent<lapTimer> ().Best);
				break;
			case 2: lT.best ();
				print (lT.Best);
				PlayerPrefs.SetString ("Level2Best", GetComponent<lapTimer> ().Best);
				break;
			case 3: lT.best ();
				PlayerPrefs.SetString ("Level3Best", GetComponent<lapTimer> ().Best);
				break;
			case 4: lT.best ();
				PlayerPrefs.SetString ("Level4Best", GetComponent<lapTimer> ().Best);
				break;
			case 5: lT.best ();
				PlayerPrefs.SetString ("Level5Best", GetComponent<lapTimer> ().Best);
				break;
			case 6: lT.best ();
				PlayerPrefs.SetString ("Level6Best", GetComponent<lapTimer> ().Best);
				break;
			case 7: lT.best ();
				PlayerPrefs.SetString ("Level7Best", GetComponent<lapTimer> ().Best);
				break;
			case 8: lT.best ();
				PlayerPrefs.SetString ("Level8Best", GetComponent<lapTimer> ().Best);
				break;
			case 9: lT.best ();
				PlayerPrefs.SetString ("Level9Best", GetComponent<lapTimer> ().Best);
				break;

			}
				
		}
	}

	void OnGUI(){

		// Example: a screen 1920 pixels wide gives a font size of 38.
		guiStyle.fontSize = (int)(Screen.width * 0.02f);
		guiStyle.fontStyle = FontStyle.Bold;
		
		GUI.skin.font = font;
		GUI.contentColor = Color.white;
		LapTimer.text = lap + " / " + totalLap;
		if (enable) {
			// Runs on every OnGUI call after the finish and reads rK.currentRank each time; ranks
			// above 3 write no NewMoney.
			if(rK.currentRank == 1 || rK.currentRank == 2)
			{
				PlayerPrefs.SetInt ("UnlockLevel",1);
			}	

			if (rK.currentRank == 1) {

				LevelMony = 2000 ;
				PlayerPrefs.SetInt("NewMoney",LevelMony);
			}else if (rK.currentRank == 2) {
			
				LevelMony = 1500 ;
				PlayerPrefs.SetInt("NewMoney",LevelMony);
			}else if (rK.currentRank == 3) {
			
				LevelMony = 700 ;
				PlayerPrefs.SetInt("NewMoney",LevelMony);
			}
		}

	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "lap") {
			counter = counter - 1;
			lT.save ();
			lT.reset ();
			if (lap != totalLap) {
				incre ();
			}
			dC.currentpath = 0;

			rK.rank ();
			winner ();
		}
	}
}
