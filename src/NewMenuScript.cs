/*
 * Drives the main menu: it switches between the main, track, settings and garage panels through
 * Animator bools, and turns the camera between the menu view and the garage view. Update blends
 * the camera rotation from rotateStart while camRotateEn or revRotateEn is set. backbutton reads
 * back, settingMenu and garageMenu to decide which panel to close. Opening the garage asks
 * LevelWallet to rescan purchases, and leaving it restores the car saved under "Cars".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class NewMenuScript : MonoBehaviour {

	public GameObject mainMenu;
	public GameObject trackMenu;
	public GameObject FXDisText;
	public GameObject MusicDisText;
	public GameObject musicImage;
	public GameObject fxImage;
	public Text MonText;
	public Text FonText;
	
	public GameObject playButton;
	public GameObject garageButton;
	public GameObject settingButton;
	public GameObject MoreButton;
	
	public Text MenuTitle;
	/// <summary>
	/// Holds 1 while the settings panel is open and 0 otherwise; backbutton checks it before
	/// garageMenu.
	/// </summary>
	public int settingMenu;
	
	public GameObject LapMap;
	
	public LevelSwap lS;
	public nextButton nB;
	
	public rotatecam rC;
	
	public GameObject MainMenuCollect;
	
	public bool camRotateEn;
	public bool revRotateEn;
	public bool music=true;
	public bool fx=true;
	public int active;
	public LevelWallet lW;
	/// <summary>
	/// Is false only while the track menu is open, so the next back press closes that menu first.
	/// </summary>
	public bool back = true;
	
	public int garageMenu;
	/// <summary>
	/// Holds the Time.time of the press that started the current camera turn; both blends in Update
	/// measure from it.
	/// </summary>
	float rotateStart;
	
	public Text priceTag;
	public Text title;
	
	
	
	// Use this for initialization
	
	void Start ()
	{
		title.enabled = false;
		MainMenuCollect.SetActive (true);
		MainMenuCollect.GetComponent<Animator>().SetBool("BackEnable",false);
		MainMenuCollect.GetComponent<Animator>().SetBool("trackenable",false);
		MainMenuCollect.GetComponent<Animator>().SetBool("Garage",true);
		Time.timeScale = 1;
		// This pose matches the end angle of the reverse blend in Update, so the garage return
		// lands on the start view.
		Camera.main.transform.position = new Vector3(-1.36f, 1.0f, -9.5f);
		Camera.main.transform.rotation = Quaternion.Euler(new Vector3(0,4.885361f,0));
		LapMap.SetActive(false);
		
		
		priceTag.enabled = false;
		
		lS.enabled = false;
		lS.demo.enabled = false;
		
		
	}
	
	// Update is called once per frame
	
	
	void Update ()
	{
		// Set every frame so the device screen never dims while the menu runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		if(camRotateEn)
		{
		// The blend counts from the button press and reaches its end after 2.5 seconds (1 / 0.4).
		Camera.main.transform.rotation = Quaternion.Lerp(Quaternion.Euler(0,4.885361f,0),Quaternion.Euler(0,278.212f,0),(Time.time - rotateStart) * 0.4f); 
		}
		// After leaving the garage camRotateEn is still true, so both blends run each frame, but
		// this one is assigned last and wins. It ends after about 3.33 seconds (1 / 0.3).
		if(revRotateEn)
		{
		Camera.main.transform.rotation = Quaternion.Lerp(Quaternion.Euler(0,278.212f,0),Quaternion.Euler(0,4.885361f,0),(Time.time - rotateStart) * 0.3f); 
		}

	}
	IEnumerator  mplay()
	{
		// The short wait lets the main menu's exit animation play before its objects are hidden.
		yield return new WaitForSeconds (0.2f);
		MainMenuCollect.SetActive (false);
		trackMenu.GetComponent<Animator>().SetBool("TrackEnable",true);

	}
	IEnumerator waiting()
	{
		yield return new WaitForSeconds (0.4f);

		MainMenuCollect.SetActive (true);
		mainMenu.GetComponent<Animator>().SetBool("trackenable",false);
		mainMenu.GetComponent<Animator>().SetBool("BackEnable",true);
		




	}
	public void MPlay()
	{
		back = false;

		lS.demo.enabled = true;
		title.enabled = true;
		mainMenu.GetComponent<Animator>().SetBool("FromSetting",false);
		mainMenu.GetComponent<Animator>().SetBool("BackEnable",false);
		trackMenu.GetComponent<Animator>().SetBool("backEnable",false);
		mainMenu.GetComponent<Animator>().SetBool("trackenable",true);

		StartCoroutine (mplay ());
		LapMap.SetActive (true);
		lS.enabled = true;

	

		
	}
	public void backbutton()
	{
		// Priority on back: track menu, then settings, then garage; with none of them open the app
		// quits.
		if (!back) {

			lS.demo.enabled = false;

			trackMenu.GetComponent<Animator> ().SetBool ("TrackEnable", false);
			trackMenu.GetComponent<Animator> ().SetBool ("backEnable", true);

			StartCoroutine (waiting ());
		

			LapMap.SetActive (false);
			back = true;
		} else {
			if (settingMenu == 1) {
	
				MenuTitle.text = "Menu";
			
				mainMenu.GetComponent<Animator> ().SetBool ("Garage", false);
				mainMenu.GetComponent<Animator> ().SetBool ("upenable", false);
				mainMenu.GetComponent<Animator> ().SetBool ("FromSetting", true);
			
				settingMenu = 0;
			}else if(garageMenu == 1)
			{
				MainMenuCollect.SetActive (true);
				MainMenuCollect.GetComponent<Animator> ().SetBool ("BackEnable", false);
				MainMenuCollect.GetComponent<Animator> ().SetBool ("trackenable", false);
				MainMenuCollect.GetComponent<Animator> ().SetBool ("Garage", true);
				nB.prev.SetActive(false);
				nB.next.SetActive(false);
				nB.select.SetActive(false);
				rC.enabled = false;
				garageMenu = 0;
				// With flag false, LevelWallet's Update stops showing its purchase button once the
				// garage is closed.
				lW.flag = false;
				// Restores the car saved under "Cars", which drops any car that was only being
				// browsed.
				active=nB.currentcar = PlayerPrefs.GetInt ("Cars");
				nB.disableall();
				nB.cars[active].SetActive(true);
				nB.purchase.SetActive(false);
				nB.priceText.enabled = false;
				priceTag.enabled = false;
				Camera.main.transform.position = new Vector3(-1.36f, 1.0f, -9.5f);
				revRotateEn = true;
				rotateStart = Time.time;
			}
		
			else {
				Application.Quit();
			}
		}
	
	}
	public void Setting()
	{
		MenuTitle.text = "Setting";
		settingMenu = 1;
		mainMenu.GetComponent<Animator>().SetBool("BackEnable",false);
		mainMenu.GetComponent<Animator>().SetBool("FromSetting",false);
		mainMenu.GetComponent<Animator>().SetBool("upenable",true);
	}
	public void Garage()
	{
		priceTag.enabled = true;
		garageMenu = 1;
		nB.priceText.enabled = true;
		nB.checkBegin = true;
		// Makes LevelWallet scan its purchased list once, so the purchase or select button matches
		// the car on show.
		lW.check = true;
		Camera.main.transform.position = new Vector3(5.06f, 1.0f, -0.21f);
		camRotateEn = true;
		revRotateEn = false;
		rotateStart = Time.time;
		mainMenu.GetComponent<Animator>().SetBool("FromSetting",false);
		mainMenu.GetComponent<Animator>().SetBool("BackEnable",false);
		mainMenu.GetComponent<Animator>().SetBool("trackenable",true);
		nB.prev.SetActive(true);
		nB.next.SetActive(true);
		nB.select.SetActive(true);
		MainMenuCollect.SetActive (false);
	}
	
	void More()
	{
	
	}
	public void MusicToggle()
	{
		// Each press flips the flag. The label reads "On" when music turns false and "Off" when it
		// turns true; FxToggle does the same for fx.
		if (music) {
			MonText.text = "On";
			music = false;

		}
		else {
			MonText.text = "Off";
			music = true;
		}

	}
	public void FxToggle()
	{
		if (fx) {
			fx = false;
			FonText.text = "On";
		}
		else {
			fx = true;
			FonText.text = "Off";
		}
	}
	

}
