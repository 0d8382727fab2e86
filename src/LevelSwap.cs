/*
 * Shows one track at a time from a set of objects, lets a horizontal swipe step through them, and
 * updates the track title, best-time label and locked/play controls. Start reads the saved unlock
 * limit, hides every entry in cars and shows the one at currentcar. Update first sets the play
 * button and lock overlay from currentcar and that limit. It then turns a completed touch into a
 * direction and moves currentcar forward or back, wrapping at both ends. After each move it
 * rebuilds the title and looks up the best time saved under the key "Level" + track number +
 * "Best".
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSwap : MonoBehaviour {

	/// <summary>
	/// Screen position where the current touch began, kept across frames until that touch ends.
	/// </summary>
	public Vector2 firstPressPos;
	public Vector2 secondPressPos;
	/// <summary>
	/// Normalized start-to-end direction of the last finished touch, used to classify it as a left
	/// or right swipe.
	/// </summary>
	public Vector2 currentSwipe;

	/// <summary>
	/// Index into cars of the track on show; the displayed track number is this index plus one.
	/// LevelSwapMob also reads and changes it through its lS reference.
	/// </summary>
	public int currentcar;
	/// <summary>
	/// One object per track; after Start only the entry at currentcar is active.
	/// </summary>
	public GameObject[] cars;

	/// <summary>
	/// Highest currentcar index that may be played, read once in Start.
	/// </summary>
	public int LevelUnlockLimit;
	public int i; 

	public GameObject locked;
	public GameObject PlayButton;

	/// <summary>
	/// Shows "Track " followed by currentcar + 1.
	/// </summary>
	public Text title;
	/// <summary>
	/// Shows the saved best time for the current track, or "N/A" when there is none.
	/// </summary>
	public Text demo;

	/// <summary>
	/// Sets up the first view; cars must hold more than currentcar entries or the indexing below
	/// throws.
	/// </summary>
	public void Start()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so with nothing saved only index 0
		// (Track 1) is playable.
		LevelUnlockLimit = PlayerPrefs.GetInt ("UnlockLevel");
		locked.SetActive (false);
		// Every car is hidden first so that, after the next line, exactly one is visible.
		disableall ();
		cars [currentcar].SetActive (true);



		// PlayerPrefs.GetString returns an empty string for a missing key, so a track never
		// finished shows "N/A". For currentcar 2 the key read is "Level3Best".
		if (PlayerPrefs.GetString ("Level" + (currentcar + 1) + "Best") == string.Empty) {
			demo.text = "N/A";
		} else if (PlayerPrefs.GetString ("Level" + (currentcar + 1) + "Best") == "00:00") {
			demo.text = "N/A";
		} else {
			demo.text = PlayerPrefs.GetString ("Level" + (currentcar + 1) + "Best");
		}
		title.text = "Track " + (currentcar + 1);
	}
		

	// Update is called once per frame
	public void Update () 
	{
		// Runs before the swipe handling, so a swipe's new index shows up in these controls on the
		// next frame. Example: with LevelUnlockLimit 2, indices 0 to 2 (Tracks 1 to 3) show
		// PlayButton and any higher index shows the lock.
		if (currentcar <= LevelUnlockLimit)
		{
			PlayButton.SetActive (true);
			locked.SetActive (false);
		} else 
		{
			PlayButton.SetActive (false);
			locked.SetActive (true);
		}




		// Only the first touch is read; other fingers are ignored.
		if (Input.touches.Length > 0)
		{
			Touch t = Input.GetTouch(0);
			// The start point is stored here and only used once the same touch reaches Ended, in a
			// later frame.
			if(t.phase == TouchPhase.Began)
			{
				//save began touch 2d point
				firstPressPos = new Vector2(t.position.x,t.position.y);
			}
			// The swipe vector is normalized, so the y tests below bound its angle: |y| < 0.5
			// keeps it within about 30 degrees of horizontal. Example: a swipe of (-100, 40)
			// becomes about (-0.93, 0.37) and counts as left, while (-40, 100) does not count at
			// all. A zero-length tap normalizes to zero and matches neither branch.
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
					// A left swipe moves to the next index, or wraps to 0 from the last one.
					// Example: with nine cars, index 8 goes to 0.
					if (currentcar < cars.Length - 1)
					{
						// The old car is hidden before the index changes, so only one car stays
						// active.
						cars[currentcar].SetActive (false);
						currentcar = currentcar + 1;
						cars[currentcar].SetActive (true);

						// Picks the best-time key by track number with the same empty and "00:00"
						// rules as Start. Only tracks 1 to 9 have a case, so a higher track number
						// leaves demo showing the previous text.
						switch (currentcar + 1) 
						{
						case 1:
							if (PlayerPrefs.GetString ("Level1Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level1Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level1Best");
							}
							break;
						case 2:
							if (PlayerPrefs.GetString ("Level2Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level2Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level2Best");
							}
							break;
						case 3:
							if (PlayerPrefs.GetString ("Level3Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level3Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level3Best");
							}
							break;
						case 4:
							if (PlayerPrefs.GetString ("Level4Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level4Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level4Best");
							}
							break;
						case 5:
							if (PlayerPrefs.GetString ("Level5Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level5Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level5Best");
							}
							break;
						case 6:
							if (PlayerPrefs.GetString ("Level6Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level6Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level6Best");
							}
							break;
						case 7:
							if (PlayerPrefs.GetString ("Level7Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level7Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level7Best");
							}
							break;
						case 8:
							if (PlayerPrefs.GetString ("Level8Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level8Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level8Best");
							}
							break;
						case 9:
							if (PlayerPrefs.GetString ("Level9Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level9Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level9Best");
							}
							break;
					}
						// The title is set after the switch, for every index including those
						// without a case.
						title.text = "Track " + (currentcar + 1);
					} 
					else 
					{
						// Wrap from the last car back to the first.
						cars[currentcar].SetActive (false);
						currentcar = 0;
						cars [currentcar].SetActive (true);

						// currentcar is always 0 here, so only case 1 can match.
						switch (currentcar + 1) 
						{
						case 1:
							if (PlayerPrefs.GetString ("Level1Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level1Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level1Best");
							}
							break;
						case 2:
							if (PlayerPrefs.GetString ("Level2Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level2Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level2Best");
							}
							break;
						case 3:
							if (PlayerPrefs.GetString ("Level3Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level3Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level3Best");
							}
							break;
						case 4:
							if (PlayerPrefs.GetString ("Level4Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level4Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level4Best");
							}
							break;
						case 5:
							if (PlayerPrefs.GetString ("Level5Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level5Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level5Best");
							}
							break;
						case 6:
							if (PlayerPrefs.GetString ("Level6Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level6Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level6Best");
							}
							break;
						case 7:
							if (PlayerPrefs.GetString ("Level7Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level7Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level7Best");
							}
							break;
						case 8:
							if (PlayerPrefs.GetString ("Level8Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level8Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level8Best");
							}
							break;
						case 9:
							if (PlayerPrefs.GetString ("Level9Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level9Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level9Best");
							}
							break;
					}
						title.text = "Track " + (currentcar + 1);
					}
				}

				//swipe right
				if((currentSwipe.x > 0f) && (currentSwipe.y > -0.5f) && (currentSwipe.y < 0.5f))
				{
					// A right swipe from index 0 wraps to the last car; any other index steps back
					// by one.
					if (currentcar < 1)
					{
						cars[currentcar].SetActive (false);
						currentcar = cars.Length - 1;
						cars [currentcar].SetActive (true);

						// currentcar is now cars.Length - 1, so the matching case is the last
						// track; with nine cars that is case 9 and key "Level9Best".
						switch (currentcar + 1) 
						{
						case 1:
							if (PlayerPrefs.GetString ("Level1Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level1Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level1Best");
							}
							break;
						case 2:
							if (PlayerPrefs.GetString ("Level2Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level2Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level2Best");
							}
							break;
						case 3:
							if (PlayerPrefs.GetString ("Level3Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level3Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level3Best");
							}
							break;
						case 4:
							if (PlayerPrefs.GetString ("Level4Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level4Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level4Best");
							}
							break;
						case 5:
							if (PlayerPrefs.GetString ("Level5Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level5Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level5Best");
							}
							break;
						case 6:
							if (PlayerPrefs.GetString ("Level6Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level6Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level6Best");
							}
							break;
						case 7:
							if (PlayerPrefs.GetString ("Level7Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level7Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level7Best");
							}
							break;
						case 8:
							if (PlayerPrefs.GetString ("Level8Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level8Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level8Best");
							}
							break;
						case 9:
							if (PlayerPrefs.GetString ("Level9Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level9Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level9Best");
							}
							break;
					}
						title.text = "Track " + (currentcar + 1);
					} 
					else 
					{
						// Step back one track; the else branch is reached only when currentcar is
						// at least 1, so the index stays non-negative.
						cars[currentcar].SetActive (false);
						currentcar = currentcar - 1;
						cars[currentcar].SetActive (true);

						// Same lookup as above for the track just selected.
						switch (currentcar + 1) 
						{
						case 1:
							if (PlayerPrefs.GetString ("Level1Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level1Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level1Best");
							}
							break;
						case 2:
							if (PlayerPrefs.GetString ("Level2Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level2Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level2Best");
							}
							break;
						case 3:
							if (PlayerPrefs.GetString ("Level3Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level3Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level3Best");
							}
							break;
						case 4:
							if (PlayerPrefs.GetString ("Level4Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level4Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level4Best");
							}
							break;
						case 5:
							if (PlayerPrefs.GetString ("Level5Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level5Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level5Best");
							}
							break;
						case 6:
							if (PlayerPrefs.GetString ("Level6Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level6Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level6Best");
							}
							break;
						case 7:
							if (PlayerPrefs.GetString ("Level7Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level7Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level7Best");
							}
							break;
						case 8:
							if (PlayerPrefs.GetString ("Level8Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level8Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level8Best");
							}
							break;
						case 9:
							if (PlayerPrefs.GetString ("Level9Best") == string.Empty) {
								demo.text = "N/A";
							} else if (PlayerPrefs.GetString ("Level9Best") == "00:00") {
								demo.text = "N/A";
							} else {
								demo.text = PlayerPrefs.GetString ("Level9Best");
							}
							break;
					}
						// Title follows the new index, as in the other three branches.
						title.text = "Track " + (currentcar + 1);
					}
				}
			}
		}
	}

	// Disables all cars
	void disableall()
	{
		// Hides every car; Start relies on this before activating the current one. Any null entry
		// in cars would throw here.
		foreach (GameObject c in cars)
		{
			c.SetActive (false);
		}
	}

}
