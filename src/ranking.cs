using UnityEngine;

/// <summary>
/// The player's place: one behind every car already in the finishing table.
/// </summary>
public class ranking : MonoBehaviour {

	public ranksinlap rL;
	public int currentRank;

	public void rank()
	{
		currentRank = rL.incre + 1;
	}
}
