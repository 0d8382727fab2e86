using UnityEngine;

/// <summary>
/// The race's finishing table: the player and the four AI cars, in finishing order.
/// </summary>
public class ranksinlap : MonoBehaviour {

	public string[] rank = new string[5];
	public string[] time = new string[5];
	/// <summary>
	/// The next free slot.
	/// </summary>
	public int incre;
	public GameObject rankingCollection;
}
