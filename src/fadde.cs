using UnityEngine;

/// <summary>
/// Fades the renderer's alpha in, calls nT to change the selection, then fades out and hides
/// nT.fades, ready to fade in again the next time it is shown.
/// </summary>
public class fadde : MonoBehaviour {

	public float timer = 3;
	Color color;
	public bool count = true;
	public next nT;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
		if (count) {
			FadeIn();
		} else if (count == false) {
			FadeOut();
		}
	}

	public void FadeOut(){
		// The timer counts down in seconds, and alpha changes by a fixed amount each frame, so the
		// fade speed depends on frame rate.
		timer = timer - Time.deltaTime;
		
		color = GetComponent<Renderer>().material.color;
		if(timer >=0){
			
			color.a -= 0.07f;
			
			GetComponent<Renderer>().material.color = color;
		}
		
		if(timer <=0){
			timer = 3;
			count = true;
			nT.fades.SetActive(false);
		}
	}

	public void FadeIn(){
		timer = timer - Time.deltaTime;
		
		if(timer >=0){
			
			// This uses the stored color field, which is only filled from the material during
			// FadeOut.
			color.a += 0.06f;
			
			GetComponent<Renderer>().material.color = color;
		}
		
		if(timer <=0){
			if (nT.prevornext) {
				nT.nexts ();
			} else {
				nT.prev ();
			}
			count = false;
			// The fade-out gets 2 seconds, after which nT.fades is turned off.
			timer = 2;
		}
	}
}
