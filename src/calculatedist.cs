/*
 * Tracks how much of a waypoint path a car still has to cover. dists adds the path's length to
 * dist. Every frame, decre1 subtracts a segment when the car comes within distFromPath of the
 * current point, then advances to the next point, wrapping to the first point after the last.
 */
using UnityEngine;

public class calculatedist : MonoBehaviour {

	public GameObject pathgameobject;
	public Transform[] path;
	public int i;
	public int currentpath;
	public float tempdist;
	public float dist;
	public float maindis;
	public int distFromPath;
	public float totaldistance;
	// Use this for initialization
	void Start () {
		dists ();
	}
	
	// Update is called once per frame
	void Update () {
		decre1 ();
	}

	public void dists(){
		path = pathgameobject.GetComponentsInChildren<Transform> ();
		// GetComponentsInChildren also returns the parent, so it is path[0]; segments are added
		// only while i < Length - 1, and dist is not cleared, so each call adds the full length
		// again.
		for(i = 0; i <= path.Length; i++){
			if(i < path.Length - 1){	
				tempdist = Vector3.Distance(path[i].position,path[i+1].position);

			}
			dist = dist + tempdist;
			tempdist = 0;
		}
	}

	void decre1(){
		path = pathgameobject.GetComponentsInChildren<Transform>();
		// Uses the car's own height, so only the horizontal gap counts.
		Vector3 localTarget = transform.InverseTransformPoint (new Vector3 (path [currentpath].position.x, transform.position.y, path [currentpath].position.z));
		if (localTarget.magnitude <= distFromPath) {

			if (currentpath < path.Length - 1) {
				dist = dist - Vector3.Distance (path [currentpath].position, path [currentpath+1].position);
				currentpath = currentpath + 1;
			} else {
				currentpath = 0;
			}

		}

		if (dist < 0) {
			dist = 0;
		}
	}
}
