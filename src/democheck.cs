/*
 * Measures the remaining distance along the checkpoint path picked by currentCheck. dists1 adds
 * that path's length to dist and sets totaldistance to three times the sum. Each frame, decre1
 * subtracts a segment and advances when the car is within distFromPath of the current point, and
 * it stops at the last point. lapmanager sets currentpath back to 0 on every lap.
 */
using UnityEngine;

public class democheck : MonoBehaviour {

	public GameObject[] checkpointpaths;
	public Transform[] path;
	public float tempdist;
	public float dist;
	public int i;
	public float maindis;
	public int currentpath;
	public float distFromPath = 40f;
	public float totaldistance;
	public int currentCheck;
	public int x;
	// Use this for initialization
	void Start () {
		dists1 ();
	}

	void Update () {
		decre1 ();
	}
	
	public void dists1(){
		
			path = checkpointpaths[currentCheck].GetComponentsInChildren<Transform> ();
			for(i = 0; i <= path.Length; i++){

				if(i < path.Length - 1){
					
					tempdist = Vector3.Distance(path[i].position,path[i+1].position);
					
				}
				dist = dist + tempdist;
				tempdist = 0;
			}
		totaldistance = dist * 3;
	}
	
	void OnGUI () {
		
	}

	void decre1(){
		path = checkpointpaths[currentCheck].GetComponentsInChildren<Transform>();
		Vector3 localTarget = transform.InverseTransformPoint (new Vector3 (path [currentpath].position.x, transform.position.y, path [currentpath].position.z));
		if (localTarget.magnitude <= distFromPath) {

			if (currentpath < path.Length - 1) {
				dist = dist - Vector3.Distance (path [currentpath + 1].position, path [currentpath].position);
				// x counts the points passed and is never reset here.
				x = x + 1;
			} else {
				currentpath = path.Length-1;
			}
			
			if (currentpath < path.Length - 1) {
				currentpath = currentpath + 1;
			}
			
			
		}
		
	}
}
