using UnityEngine;

/// <summary>
/// The player's race and lap timer; keeps the fastest lap in whole seconds.
/// </summary>
public class lapTimer : MonoBehaviour {

	/// <summary>
	/// Race time in seconds.
	/// </summary>
	public float total;
	float lapStart;
	int bestLap = -1;
	public string Best;

	void Update () {
		total = total + Time.deltaTime;
	}

	public void reset()
	{
		lapStart = total;
	}

	public void save()
	{
		int lap = (int)(total - lapStart);
		if (bestLap < 0 || lap < bestLap) {
			bestLap = lap;
		}
	}

	public void best()
	{
		Best = string.Format("{0:00}:{1:00}", bestLap / 60, bestLap % 60);
	}
}
