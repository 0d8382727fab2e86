/*
 * Swipe navigation that works directly on another component's cars array and currentcar index,
 * wrapping at both ends. It uses the same 30-degree horizontal test as that component, but only
 * rewrites its own title text. It does not touch best times or the lock controls.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSwapMob : MonoBehaviour 
{

	Vector2 firstPressPos;
	Vector2 secondPressPos;
	Vector2 currentSwipe;

	/// <summary>
	/// Owner of the shared cars array and currentcar index that this script reads and writes.
	/// </summary>
	public LevelSwap lS;

	public Text title;

	// Use this for initialization
	void Start () {
		// Hides all of lS's cars and then shows the one at lS.currentcar, leaving exactly one
		// visible.
		disableall ();
		lS.cars [lS.currentcar].SetActive (true);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.touches.Length > 0)
		{
			Touch t = Input.GetTouch(0);
			if(t.phase == TouchPhase.Began)
			{
				//save began touch 2d point
				firstPressPos = new Vector2(t.position.x,t.position.y);
			}
			// The first touch's start and end points give a normalized direction. Left and right
			// swipes need |y| < 0.5, and a zero-length tap matches neither.
			if(t.phase == TouchPhase.Ended)
			{
				//save ended touch 2d point
				secondPressPos = new Vector2(t.position.x,t.position.y);

				//create vector from the two points
				currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

				//normalize the 2d vector
				currentSwipe.Normalize();

				//swipe left
				if((currentSwipe.x < 0f) && (currentSwipe.y > -0.5f) && (currentSwipe.y < 0.5f))
				{
					// Left swipe: next index, or wrap to 0 from the last one.
					if (lS.currentcar < lS.cars.Length - 1)
					{
						lS.cars[lS.currentcar].SetActive (false);
						lS.currentcar = lS.currentcar + 1;
						lS.cars[lS.currentcar].SetActive (true);
						title.text = "Track " + (lS.currentcar + 1);

					} 
					else 
					{
						lS.cars[lS.currentcar].SetActive (false);
						lS.currentcar = 0;
						lS.cars [lS.currentcar].SetActive (true);
						title.text = "Track " + (lS.currentcar + 1);
					}
				}

				//swipe right
				if((currentSwipe.x > 0f) && (currentSwipe.y > -0.5f) && (currentSwipe.y < 0.5f))
				{
					// Right swipe: from index 0 wrap to the last car, otherwise step back one.
					if (lS.currentcar < 1)
					{
						lS.cars[lS.currentcar].SetActive (false);
						lS.currentcar = lS.cars.Length - 1;
						lS.cars [lS.currentcar].SetActive (true);
						title.text = "Track " + (lS.currentcar + 1);
					} 
					else 
					{
						lS.cars[lS.currentcar].SetActive (false);
						lS.currentcar = lS.currentcar - 1;
						lS.cars[lS.currentcar].SetActive (true);
						title.text = "Track " + (lS.currentcar + 1);
					}
				}
			}
		}
		}

	// Disables all cars
	void disableall()
	{
		// Iterates lS.cars, so lS must be assigned before Start runs.
		foreach (GameObject c in lS.cars)
		{
			c.SetActive (false);
		}
	}

}
