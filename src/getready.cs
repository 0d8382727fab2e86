/*
 * Holds the cars still during a 3-2-1-GO countdown, then releases them. Start disables the four AI
 * movement scripts and starts GetReady, and LateUpdate keeps the player's controller off while
 * enable is false. After four 1.5-second steps, about 6 seconds in all, GetReady hides the count
 * text and turns the player controller and the AI scripts back on.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class getready : MonoBehaviour {

	public MonoBehaviour AICarmovement1;
	public MonoBehaviour AICarmovement2;
	public MonoBehaviour AICarmovement3;
	public MonoBehaviour AICarmovement4;
	public Transform player;
	public bool enable;
	private string countdown = string.Empty;
	private bool showCountdown;
	public Text count;
	public RCCCarCamera cc;
	public Font font;

	// Use this for initialization
	void Start () {
		AICarmovement1.enabled = false;
		AICarmovement2.enabled = false;
		AICarmovement3.enabled = false;
		AICarmovement4.enabled = false;
		StartCoroutine(GetReady());
	}

	void LateUpdate()
	{
		if (!enable) {
			player = cc.playerCar;
			// This re-reads cc.playerCar every frame, so GetReady re-enables the car the camera
			// followed most recently.
			player.GetComponent<RCCCarControllerV2> ().enabled = false;
		}
	}
	// Update is called once per frame
	void Update () {
		
	}

	


	IEnumerator GetReady()
	{
		showCountdown = true;
		countdown = "3";
		yield return new WaitForSeconds(1.5f);
		countdown = "2";
		yield return new WaitForSeconds(1.5f);
		countdown = "1";
		yield return new WaitForSeconds(1.5f);
		countdown = "GO!";
		yield return new WaitForSeconds(1.5f);

		
		showCountdown = false;
		enable = true;
		count.enabled = false;
		player.GetComponent<RCCCarControllerV2> ().enabled = true;
		AICarmovement1.enabled = true;
		AICarmovement2.enabled = true;
		AICarmovement3.enabled = true;
		AICarmovement4.enabled = true;
		Time.timeScale = 1;
		countdown = string.Empty;
		
	}
	
	/// <summary>
	/// Only the count Text is used to show the countdown.
	/// </summary>
	void OnGUI() {
		if (showCountdown) {
			GUI.skin.font = font;
			count.text = countdown;
		}
	}
}
