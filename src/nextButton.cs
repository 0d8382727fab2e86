using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The garage's car picker: exactly one entry of cars is shown, and currentcar is its index.
/// </summary>
public class nextButton : MonoBehaviour {

	public GameObject[] cars;
	public int currentcar;
	public GameObject prev;
	public GameObject next;
	public GameObject select;
	public GameObject purchase;
	public Text priceText;
	public bool checkBegin;

	// Disables all cars
	public void disableall()
	{
		foreach (GameObject c in cars)
		{
			c.SetActive (false);
		}
	}
}
