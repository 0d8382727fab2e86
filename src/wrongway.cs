using UnityEngine;

public class wrongway : MonoBehaviour {

    void Start()
    {
        // The wrong-way indicator starts hidden, and each frame's patrol check sets it again.
        wrongways.SetActive(false);
    }

    void Update()
    {
        patrol();
    }

    void patrol()
    {
        // The array is rebuilt every frame, and it includes the path object's own Transform at
        // index 0.
        waypoint = path.GetComponentsInChildren<Transform>();
        // The waypoint's height is replaced with the car's own, so the distance measures only
        // horizontal closeness.
        Vector3 relativeWaypoint = transform.InverseTransformPoint(new Vector3(waypoint[currentWaypoint].position.x, transform.position.y, waypoint[currentWaypoint].position.z));

        if (relativeWaypoint.magnitude <= distFromPath)
        {
            // Wraparound example: with 5 transforms and currentWaypoint 4, the index resets to 0
            // and then becomes 1, so the path root is skipped.
            if (currentWaypoint >= waypoint.Length - 1)
                currentWaypoint = 0;
            currentWaypoint = currentWaypoint + 1;
        }

        dir = (waypoint[currentWaypoint].position - transform.position).normalized;
        // Both vectors have unit length, so a positive dot means the waypoint lies within 90
        // degrees of the car's heading.
        direction = Vector3.Dot(dir, transform.forward);

        // A result of exactly zero, meaning the waypoint is directly to the side, counts as
        // driving the wrong way.
        if (direction > 0)
        {
            wrongways.SetActive(false);
        }
        else
        { 
            wrongways.SetActive(true);
        }

    }

    public float respawnWait = 2f;
    public float respawnCounter;
    public GameObject path;
    public Transform[] waypoint;
    public int currentWaypoint;
    public float distFromPath = 40f;
    public float frontSensorSideDist = 1f;
    public float SensorLength = 5f;
    public float frontSensorStartPoint = 2.5f;
    public float frontSensorAngle = 30f;
    public float sideWaySensorLength = 3f;
    public GameObject wrongways;
    public float dotproduct;
    public RCCCarControllerV2 ccv2;
    int flag;
    public Vector3 dir;
    public float direction;

}
