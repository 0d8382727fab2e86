/*
 * Lets the player pick a lap count from 2 to 6 with two arrow buttons, then starts the race scene
 * chosen by lS.currentcar. Update redraws the count each frame and shows only the arrows that can
 * still move it. Tplay writes TotalLap, Money and CurrentLevel to PlayerPrefs, where the race
 * scene's aitimer and lapmanager read them, and shows the Loading object.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrackMenuScript : MonoBehaviour {

	public Text totalLap;
	public GameObject left;
	public GameObject right;
	public Text BestTime;
	public LevelSwap lS;
	public Text demo;
	/// <summary>
	/// The arrows step this only while it lies inside 2 to 6; Tplay saves it as TotalLap.
	/// </summary>
	public int total = 2;
	public GameObject Loading;
    public LevelWallet lW;
	// Use this for initialization
	void Start () {
		demo.enabled = false;
		BestTime.enabled = false;
		Loading.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		totalLap.text = total.ToString ();
		// Example: at 6 only the left arrow shows, at 2 only the right, and from 3 to 5 both;
		// because this runs every frame, it also overrides any hiding done by the arrow methods.
		if (total >= 6) {
			left.SetActive (true);
			right.SetActive (false);
		} else if (total <= 2) {
			left.SetActive (false);
			right.SetActive (true);
		} else {
			left.SetActive (true);
			right.SetActive (true);
		}
	}

	public void leftArrow(){
		
		// At the lower bound the press only hides the arrow; otherwise, for example, 3 becomes 2
		// and Update hides the arrow on the next frame.
		if(total <= 2){
			
			left.SetActive (false);
		}
		else{
			total = total - 1;
		}
	}

	public void RightArrow(){

		

		if(total >= 6){
			
			right.SetActive (false);
		}
		else{
			total = total + 1;
		}
	}

	/// <summary>
	/// Cases 0 to 8 each load the scene named Level plus currentcar + 1 and store the same values;
	/// any other currentcar loads nothing and writes nothing.
	/// </summary>
	public void Tplay(){
		demo.enabled = false;
		switch (lS.currentcar) {
		
		case 0:
			// LoadLevelAsync only starts the load, so the PlayerPrefs writes below still complete
			// in this call, before the new scene's scripts run Start.
			Application.LoadLevelAsync ("Level1");
                    PlayerPrefs.SetInt ("TotalLap", total);
                    PlayerPrefs.SetInt("Money",lW.Money);
				    // Stored one-based, so currentcar 0 gives CurrentLevel 1, which lapmanager
				    // maps to the Level1Best key.
				    PlayerPrefs.SetInt("CurrentLevel", (lS.currentcar+1));
				    Loading.SetActive (true);
				    break;
			
		case 1:
			Application.LoadLevelAsync ("Level2");
                PlayerPrefs.SetInt ("TotalLap", total);
                PlayerPrefs.SetInt("Money",lW.Money);
					PlayerPrefs.SetInt("CurrentLevel", (lS.currentcar+1));
					Loading.SetActive (true);
					break;
			
		case 2:
			Application.LoadLevelAsync ("Level3");
                    PlayerPrefs.SetInt ("TotalLap", total);
                    PlayerPrefs.SetInt("Money",lW.Money);
				    PlayerPrefs.SetInt("CurrentLevel", (lS.currentcar+1));
				    Loading.SetActive (true);
				    break;
			
		case 3:
			Application.LoadLevelAsync ("Level4");
                PlayerPrefs.SetInt ("TotalLap", total);
                PlayerPrefs.SetInt("Money",lW.Money);
					PlayerPrefs.SetInt("CurrentLevel", (lS.currentcar+1));
					Loading.SetActive (true);
					break;
			
		case 4:
			Application.LoadLevelAsync ("Level5");
                    PlayerPrefs.SetInt ("TotalLap", total);
                    PlayerPrefs.SetInt("Money",lW.Money);
				    PlayerPrefs.SetInt("CurrentLevel", (lS.currentcar+1));
				    Loading.SetActive (true);
				    break;
			
		case 5:
			Application.LoadLevelAsync ("Level6");
                    PlayerPrefs.SetInt ("TotalLap", total);
                    PlayerPrefs.SetInt("Money",lW.Money);
				    PlayerPrefs.SetInt("CurrentLevel", (lS.currentcar+1));
				Loading.SetActive (true);
					break;
			
		case 6:
			Application.LoadLevelAsync ("Level7");
                    PlayerPrefs.SetInt ("TotalLap", total);
                    PlayerPrefs.SetInt("Money",lW.Money);
				    PlayerPrefs.SetInt("CurrentLevel", (lS.currentcar+1));
				Loading.SetActive (true);
					break;
			
		case 7:
			Application.LoadLevelAsync ("Level8");
                    PlayerPrefs.SetInt ("TotalLap", total);
                    PlayerPrefs.SetInt("Money",lW.Money);
				    PlayerPrefs.SetInt("CurrentLevel", (lS.currentcar+1));
				Loading.SetActive (true);
					break;
			
		case 8:
			Application.LoadLevelAsync ("Level9");
                    PlayerPrefs.SetInt ("TotalLap", total);
                    PlayerPrefs.SetInt("Money",lW.Money);
				    PlayerPrefs.SetInt("CurrentLevel", (lS.currentcar+1));
				Loading.SetActive (true);
					break;
}}
}
