using UnityEngine;

/// <summary>
/// Switches the garage car behind fadde's fade: nexts steps forward and prev steps back, both with
/// wrap, and asks the wallet to check whether the car now shown is owned.
/// </summary>
public class next : MonoBehaviour {

	public GameObject fades;
	public bool prevornext;
	public nextButton nB;
	public LevelWallet lW;

	public void nexts()
	{
		nB.cars[nB.currentcar].SetActive (false);
		if (nB.currentcar < nB.cars.Length - 1)
		{
			nB.currentcar = nB.currentcar + 1;
		}
		else
		{
			nB.currentcar = 0;
		}
		nB.cars[nB.currentcar].SetActive (true);
		lW.check = true;
	}

	public void prev()
	{
		nB.cars[nB.currentcar].SetActive (false);
		if (nB.currentcar < 1)
		{
			nB.currentcar = nB.cars.Length - 1;
		}
		else
		{
			nB.currentcar = nB.currentcar - 1;
		}
		nB.cars[nB.currentcar].SetActive (true);
		lW.check = true;
	}
}
