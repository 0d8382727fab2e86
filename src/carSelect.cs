/*
 * Lets the player pick a car by clicking its 3D model. On a left-button release, OnGUI casts a ray
 * from the main camera through the mouse position. If the ray hits a collider named car1 to car15
 * within 100 units, the matching selection saves that number under the car key.
 */
using UnityEngine;

public class carSelect : MonoBehaviour {

	public NewMenuScript mC;
	/// <summary>
	/// Holds the Time.frameCount of the last release that was handled.
	/// </summary>
	int clickFrame;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	void OnGUI() {
		// OnGUI is called several times per frame, so one release is handled once, in its frame.
		if (Input.GetMouseButtonUp(0) && Time.frameCount != clickFrame) {
			clickFrame = Time.frameCount;

			// Camera.main is the camera tagged MainCamera; the ray starts at the mouse's screen
			// position, and the cast below stops after 100 units.
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit, 100)) {
				// Every hit name is printed, whether or not it names a car; a collider with any
				// other name selects nothing.
				print(hit.collider.name);
				// Names are compared exactly and case-sensitively, so car10 to car15 never also
				// match car1, and at most one selection runs per click.
				if(hit.collider.name == "car1")
				{
					SelectedCharacter1();
				}
				
				if(hit.collider.name == "car2")
				{
					SelectedCharacter2();
				}
				
				if(hit.collider.name == "car3")
				{
					SelectedCharacter3();
				}
				
				if(hit.collider.name == "car4")
				{
					SelectedCharacter4();
				}
				
				if(hit.collider.name == "car5")
				{
					SelectedCharacter5();
				}
				
				if(hit.collider.name == "car6")
				{
					SelectedCharacter6();
				}
				
				if(hit.collider.name == "car7")
				{
					SelectedCharacter7();
				}
				
				if(hit.collider.name == "car8")
				{
					SelectedCharacter8();
				}
				
				if(hit.collider.name == "car9")
				{
					SelectedCharacter9();
				}
				
				if(hit.collider.name == "car10")
				{
					SelectedCharacter10();
				}
				
				if(hit.collider.name == "car11")
				{
					SelectedCharacter11();
				}
				
				if(hit.collider.name == "car12")
				{
					SelectedCharacter12();
				}
				
				if(hit.collider.name == "car13")
				{
					SelectedCharacter13();
				}
				
				if(hit.collider.name == "car14")
				{
					SelectedCharacter14();
				}
				
				if(hit.collider.name == "car15")
				{
					SelectedCharacter15();
				}
				
				
			}
		}
	}

		
	/// <summary>
	/// Each selection calls mC.backbutton first and then saves the one-based car number.
	/// </summary>
	void SelectedCharacter1()    
	{
		mC.backbutton ();
		Debug.Log("car1");
		// Example: clicking car1 stores 1; a later click on car7 overwrites it with 7, so only the
		// last choice is kept.
		PlayerPrefs.SetInt("car",1);
	}
	void SelectedCharacter2()    
	{
		mC.backbutton ();
		Debug.Log("car2");
		PlayerPrefs.SetInt("car",2);
	}
	void SelectedCharacter3()    
	{
		mC.backbutton ();
		Debug.Log("car3");
		PlayerPrefs.SetInt("car",3);
	}
	void SelectedCharacter4()    
	{
		mC.backbutton ();
		Debug.Log("car4");
		PlayerPrefs.SetInt("car",4);
	}
	void SelectedCharacter5()    
	{
		mC.backbutton ();
		Debug.Log("car5");
		PlayerPrefs.SetInt("car",5);
	}
	void SelectedCharacter6()    
	{
		mC.backbutton ();
		Debug.Log("car6");
		PlayerPrefs.SetInt("car",6);
	}
	void SelectedCharacter7()    
	{
		mC.backbutton ();
		Debug.Log("car7");
		PlayerPrefs.SetInt("car",7);
	}
	void SelectedCharacter8()    
	{
		mC.backbutton ();
		Debug.Log("car8");
		PlayerPrefs.SetInt("car",8);
	}
	void SelectedCharacter9()    
	{
		mC.backbutton ();
		Debug.Log("car9");
		PlayerPrefs.SetInt("car",9);
	}
	void SelectedCharacter10()    
	{
		mC.backbutton ();
		Debug.Log("car10");
		PlayerPrefs.SetInt("car",10);
	}
	void SelectedCharacter11()    
	{
		mC.backbutton ();
		Debug.Log("car11");
		PlayerPrefs.SetInt("car",11);
	}
	void SelectedCharacter12()    
	{
		mC.backbutton ();
		Debug.Log("car12");
		PlayerPrefs.SetInt("car",12);
	}
	void SelectedCharacter13()    
	{
		mC.backbutton ();
		Debug.Log("car13");
		PlayerPrefs.SetInt("car",13);
	}
	void SelectedCharacter14()    
	{
		mC.backbutton ();
		Debug.Log("car14");
		PlayerPrefs.SetInt("car",14);
	}
	void SelectedCharacter15()    
	{
		mC.backbutton ();
		Debug.Log("car15");
		// Fifteen is the highest number any click can store.
		PlayerPrefs.SetInt("car",15);
	}

}
