/*
 * Drives a rear-wheel-driven car around a looping chain of waypoint transforms using four
 * WheelColliders, and keeps its wheel meshes, gear and stuck-recovery state in step with the
 * physics. Each physics step, FixedUpdate runs Inputs, Engine, Braking and ShiftGears in that
 * order. Inside a BrakeZone trigger it instead clamps every wheel with a huge brake torque. Each
 * rendered frame, Update runs WheelAlign, Respawn and Sensors, so the raycast sensors write steer
 * angles and rear brakes into the same collider fields that Engine and Braking set, and whichever
 * ran last holds. Gear changes go through a half-second coroutine guarded by changingGear, and
 * waypoints are gathered once in Start and walked by currentWaypoint.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Artificial Intelligence C#.
/// </summary>

public class AIC : MonoBehaviour
{
    /// <summary>
    /// Count of sensor rays in the latest Sensors pass that hit something not tagged Terrain; any
    /// nonzero count makes Sensors call AvoidSteer.
    /// </summary>
    private int flag;
    private Rigidbody rigid;

    public WheelCollider FrontLeftWheelCollider;
    public WheelCollider FrontRightWheelCollider;
    public WheelCollider RearLeftWheelCollider;
    public WheelCollider RearRightWheelCollider;
    /// <summary>
    /// Start multiplies its local position axis by axis by this object's local scale and uses the
    /// result as the rigidbody's centre of mass; Start reads it without a check, so it must be
    /// assigned.
    /// </summary>
    public Transform COM;
    public Transform FrontLeftWheelTransform;
    public Transform FrontRightWheelTransform;
    public Transform RearLeftWheelTransform;
    public Transform RearRightWheelTransform;

    /// <summary>
    /// Each active descendant transform of this object becomes a waypoint, in the hierarchy order
    /// GetComponentsInChildren returns, with the container itself excluded.
    /// </summary>
    public GameObject waypointContainer;
    List<Transform> waypoints;
    /// <summary>
    /// Index of the waypoint being steered toward; Engine advances it and wraps it to 0, and
    /// Respawn teleports to the one before it.
    /// </summary>
    public int currentWaypoint = 0;
    /// <summary>
    /// Set and cleared by the BrakeZone triggers; while true, FixedUpdate skips driving, steering
    /// and waypoint progress entirely.
    /// </summary>
    public bool breakZone;

    /// <summary>
    /// Multiplies the summed rear wheel rpm in Engine's EngineRPM formula, so a larger value
    /// reaches the upshift threshold at a lower wheel speed.
    /// </summary>
    public float gearShiftRate = 10f;
    public int totalGears = 6;
    /// <summary>
    /// One below totalGears, so with 6 gears the top index is 5 and the upshift check stops there.
    /// </summary>
    private int highestGear { get { return (totalGears - 1); } }
    [HideInInspector] public AnimationCurve[] engineTorqueCurve;
    public bool changingGear;
    public float Speed;
    /// <summary>
    /// Speed thresholds in the same units as Speed; on a downshift, ShiftGears starts a change for
    /// every index whose threshold Speed exceeds.
    /// </summary>
    public float[] gearSpeed;
    public int currentGear = 0;
    /// <summary>
    /// Derived each physics step in Engine and read only by ShiftGears.
    /// </summary>
    private float EngineRPM = 0.0f;
    /// <summary>
    /// Applied unchanged as motor torque to both rear wheels every physics step by Inputs.
    /// </summary>
    public float EngineTorque = 1500.0f;
    public float MaxEngineRPM = 6000.0f;
    public float MinEngineRPM = 1000f;
    private float motorInput;

    public GameObject chassis;
    private float horizontalLean;
    private float verticalLean;
    public float chassisVerticalLean = 4;
    public float chassisHorizontalLean = 4;

    public float SteerAngle = 40;
    public float highSpeedSteerAngle = 5;
    public float highSpeedSteerAngleAtSpeed = 80;
    private float defsteerAngle;
    public float maxSpeed = 180.0f;
    private float RotationValue1;
    private float RotationValue2;

    private float differantialRatioRight;
    private float differantialRatioLeft;
    private float differantialDifference;

    public float Brake = 2500f;
    private int steeringAssistanceDivider = 5;

    private float driftAngle;

    [HideInInspector] public bool brakingNow;

    [HideInInspector] public float steerInput;

    /// <summary>
    /// Front rays start frontSensorStartPoint ahead of the pivot; the two outer ones are offset
    /// sideways by frontSensorSideDist and angled by frontSensorsAngle when their straight ray
    /// misses. Sideways rays start at the pivot.
    /// </summary>
    public float sensorLength = 5f;
    public float frontSensorStartPoint = 5f;
    public float frontSensorSideDist = 5f;
    public float frontSensorsAngle = 30f;
    public float sidewaySensorLength = 5f;
    /// <summary>
    /// Degrees of steer per unit of sensitivity in AvoidSteer, e.g. 10 × -1.5 gives -15.
    /// </summary>
    public float avoidSpeed = 10f;

    [HideInInspector] public bool crashed = false;

    private bool reversing;
    private float h;

    /// <summary>
    /// Seconds spent below 2 units/s, kept across short stops until the car has moved for
    /// resetRespawnCounter seconds; reaching respawnWait teleports the car.
    /// </summary>
    public float respawnCounter = 0f;
    public float respawnWait = 10;
    public float notStuckTime;
    public float resetRespawnCounter = 10;
    public int x;

    /// <summary>
    /// Runs once before the first physics step. With FreezeRotation set, the physics engine does
    /// not rotate the body. GetWaypoints must run here before Engine or Respawn index the list.
    /// </summary>
    private void Start()
    {
        rigid = GetComponent<Rigidbody>();
        rigid.constraints = RigidbodyConstraints.FreezeRotation;
        // Scaling each coordinate by the object's scale turns, for example, a COM at local (0,
        // -0.5, 0) on a body scaled 2 into (0, -1, 0).
        rigid.centerOfMass = new Vector3(COM.localPosition.x * transform.localScale.x, COM.localPosition.y * transform.localScale.y, COM.localPosition.z * transform.localScale.z);
        rigid.maxAngularVelocity = 2;
        defsteerAngle = SteerAngle;
        GetWaypoints();

    }

    /// <summary>
    /// GetComponentsInChildren returns the container's own transform along with all nested
    /// descendants, so the check below drops only the container; children of a waypoint also become
    /// waypoints.
    /// </summary>
    void GetWaypoints()
    {
        Transform[] Transforms = waypointContainer.GetComponentsInChildren<Transform>();

        waypoints = new List<Transform>();

        foreach (Transform Transform in Transforms)
        {
            if (Transform != waypointContainer.transform)
            {
                waypoints.Add(Transform);
            }
        }
    }

    /// <summary>
    /// Stuck recovery, run every frame from Update. Below 2 units/s the move timer resets and the
    /// stuck timer grows; above it the move timer grows and, after resetRespawnCounter seconds,
    /// clears the stuck timer. With the defaults, stuck 6 s, moving 3 s, then stuck 4 s more
    /// reaches 10 and respawns.
    /// </summary>
    private void Respawn()
    {
        if (GetComponent<Rigidbody>().velocity.magnitude < 2)
        {
            notStuckTime = 0;
            respawnCounter += Time.deltaTime;
            if (respawnCounter >= respawnWait)
            {
                // Respawns at the waypoint already passed; at index 0 that is the last one, since
                // Engine wraps from the last back to 0.
                if (currentWaypoint == 0)
                {
                    transform.position = waypoints[waypoints.Count - 1].position;
                }
                else
                {
                    transform.position = waypoints[currentWaypoint - 1].position;
                }
                respawnCounter = 0;
                // Only roll is zeroed; pitch, yaw and the rigidbody's velocity are left as they
                // were.
                Vector3 rotation = transform.localEulerAngles;
                rotation.z = 0;
                transform.localEulerAngles = rotation;

            }
        }
        else
        {
            notStuckTime += Time.deltaTime;
        }
        if (notStuckTime >= resetRespawnCounter && respawnCounter != 0) { respawnCounter = 0; }
    }


    /// <summary>
    /// Order matters: Inputs clears the rear brakes, Engine sets steering and EngineRPM, Braking
    /// then writes every wheel's brake torque, and ShiftGears reads the fresh EngineRPM.
    /// </summary>
    private void FixedUpdate()
    {
        if (!breakZone)
        {
            Inputs();
            Engine();
            Braking();
            ShiftGears();
        }
        else
        {
            // No motor torque is written on this path, so the values last set by Inputs stay on
            // the rear colliders; the front right wheel gets a tenth of the others' brake torque.
            RearLeftWheelCollider.brakeTorque = 1e9f;
            RearRightWheelCollider.brakeTorque = 1e9f;
            FrontLeftWheelCollider.brakeTorque = 1e9f;
            FrontRightWheelCollider.brakeTorque = 1e9f / 10;
        }

    }

    /// <summary>
    /// Speed is the velocity magnitude times 3, e.g. 20 units/s gives 60, and feeds the roll term
    /// and downshift thresholds. The rear brakes cleared here are rewritten by Braking later in the
    /// same step.
    /// </summary>
    private void Inputs()
    {
        Speed = rigid.velocity.magnitude * 3;

        RearLeftWheelCollider.motorTorque = EngineTorque;
        RearRightWheelCollider.motorTorque = EngineTorque;
        RearLeftWheelCollider.brakeTorque = 0;
        RearRightWheelCollider.brakeTorque = 0;
    }

    /// <summary>
    /// Steers toward the current waypoint and derives engine rpm. The waypoint is flattened to the
    /// car's height before conversion to local space, so only the horizontal bearing counts.
    /// </summary>
    private void Engine()
    {

        Vector3 localWaypoint = transform.InverseTransformPoint(new Vector3(waypoints[currentWaypoint].position.x, transform.position.y, waypoints[currentWaypoint].position.z));

        // x over magnitude is the sine of the bearing: a waypoint at local (10, 0, 10) gives
        // 10/14.14 ≈ 0.71, or about 28 degrees with SteerAngle 40. One straight ahead gives 0, and
        // one directly to the side gives the full angle.
        float newSteer = SteerAngle * (localWaypoint.x / localWaypoint.magnitude);

        // Within 35 units the target moves on; the steer computed above still aims at the old
        // waypoint for this step.
        if (localWaypoint.magnitude < 35.0f)
        {
            currentWaypoint++;
            // x grows by one per waypoint reached and by one more when the index wraps, so a full
            // lap adds the waypoint count plus one.
            x = x + 1;
            if (currentWaypoint >= waypoints.Count)
            {
                currentWaypoint = 0;
                x = x + 1;
            }
        }

        FrontLeftWheelCollider.steerAngle = newSteer;
        FrontRightWheelCollider.steerAngle = newSteer;

        // Roll is written straight to the transform as -h × Speed / 5, replacing whatever roll the
        // body had; with h at 0 this levels the car each step.
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, -h * Speed / 5);

        // Summed rear wheel rpm is scaled by gearShiftRate, offset by MinEngineRPM, divided by
        // gear index plus one, then clamped. Example: both wheels at 200 rpm, rate 10, min 1000:
        // gear 0 gives (400×10+1000)/1 = 5000, gear 1 gives 2500. Taking the absolute value of the
        // sum makes reverse spin count like forward spin.
        EngineRPM = Mathf.Clamp((Mathf.Abs(RearLeftWheelCollider.rpm + RearRightWheelCollider.rpm) * gearShiftRate + MinEngineRPM) / (currentGear + 1), MinEngineRPM, MaxEngineRPM);
    }

    /// <summary>
    /// Casts up to seven rays and sums their findings into sensitivity, negative for obstacles on
    /// the right and positive for the left, then steers by it. Hits on objects tagged Terrain are
    /// ignored throughout.
    /// </summary>
    private void Sensors() 
    {

        flag = 0;

        float sensitivity = 0;

        Vector3 sensorStartPos = transform.position;
        RaycastHit hit;

        // The angled rays are the forward direction yawed by ±frontSensorsAngle about the car's up
        // axis; each is cast only when the straight ray from the same point misses.
        Vector3 rightAngle = Quaternion.AngleAxis(frontSensorsAngle, transform.up) * transform.forward;
        Vector3 leftAngle = Quaternion.AngleAxis(-frontSensorsAngle, transform.up) * transform.forward;

        //Front Sensor

        sensorStartPos = transform.position;
        sensorStartPos += transform.forward * frontSensorStartPoint;

        // The centre ray lightly brakes the rear wheels on an obstacle and releases them when it
        // hits nothing; a Terrain hit leaves the brakes as they were.
        if (Physics.Raycast(sensorStartPos, transform.forward, out hit, sensorLength))
        {
            if (hit.transform.tag != "Terrain")
            {
                flag++;

                RearLeftWheelCollider.brakeTorque = 10;
                RearRightWheelCollider.brakeTorque = 10;

                Debug.DrawLine(sensorStartPos, hit.point, Color.red);
            }
        } else
        {
            RearLeftWheelCollider.brakeTorque = 0;
            RearRightWheelCollider.brakeTorque = 0;
        }

        //rightangle

        sensorStartPos += transform.right * frontSensorSideDist;

        // Right-front: a straight hit weighs -1 and an angled-only hit -0.5, so an obstacle dead
        // ahead of that corner counts twice as much.
        if (Physics.Raycast(sensorStartPos, transform.forward, out hit, sensorLength))
        {
            if (hit.transform.tag != "Terrain")
            {
                flag++;

                sensitivity -= 1;
                Debug.DrawLine(sensorStartPos, hit.point, Color.white);
            }
        }
        else if (Physics.Raycast(sensorStartPos, rightAngle, out hit, sensorLength))
        {
            if (hit.transform.tag != "Terrain")
            {
                sensitivity -= 0.5f;
                flag++;
                Debug.DrawLine(sensorStartPos, hit.point, Color.white);
            }
        }

        //leftangle

        sensorStartPos = transform.position;
        // Rebuilt from the pivot because the right sensor left sensorStartPos shifted right; this
        // point mirrors it on the left.
        sensorStartPos += transform.forward * frontSensorStartPoint;
        sensorStartPos -= transform.right * frontSensorSideDist;

        // Mirrors the right-front sensor with positive weights.
        if (Physics.Raycast(sensorStartPos, transform.forward, out hit, sensorLength))
        {
            if (hit.transform.tag != "Terrain")
            {
                flag++;

                sensitivity += 1;
                Debug.DrawLine(sensorStartPos, hit.point, Color.white);
            }
        }
        else if (Physics.Raycast(sensorStartPos, leftAngle, out hit, sensorLength))
        {
            if (hit.transform.tag != "Terrain")
            {
                flag++;

                sensitivity += 0.5f;
                Debug.DrawLine(sensorStartPos, hit.point, Color.white);
            }
        }

        //sideways-right

        if (Physics.Raycast(transform.position, transform.right, out hit, sidewaySensorLength))
        {
            // Side rays from the pivot add ±0.5, so a straight right-front hit plus a right-side
            // hit give -1.5, which AvoidSteer turns into -15 degrees with avoidSpeed 10.
            if (hit.transform.tag != "Terrain")
            {
                flag++;

                sensitivity -= 0.5f;
                Debug.DrawLine(transform.position, hit.point, Color.white);
            }
        }

        //sideways-left

        if (Physics.Raycast(transform.position, -transform.right, out hit, sidewaySensorLength))
        {
            if (hit.transform.tag != "Terrain")
            {
                flag++;

                sensitivity += 0.5f;
                Debug.DrawLine(transform.position, hit.point, Color.white);
            }
        }

        // Reset to the front sensor point for the tie-breaking ray below.
        sensorStartPos = transform.position;
        sensorStartPos += transform.forward * frontSensorStartPoint;

        // Only when the side rays cancel out or saw nothing does the centre ray pick a side, using
        // the x of the surface normal relative to the car.
        if (sensitivity == 0 && Physics.Raycast(sensorStartPos, transform.forward, out hit, sensorLength))
        {
            if (hit.transform.tag != "Terrain")
            {

                if (Vector3.Dot(hit.normal, transform.right) < 0)
                {
                    sensitivity = -1;
                }
                else
                {
                    sensitivity = 1;
                }

                Debug.DrawLine(sensorStartPos, hit.point, Color.white);
            }
        }

        // flag can be nonzero while sensitivity is 0, e.g. a left angled hit (+0.5) and a right
        // side hit (-0.5) with the centre clear; AvoidSteer then sets the wheels straight.
        if (flag != 0)
        {
            AvoidSteer(sensitivity);
        }
    }

    /// <summary>
    /// Writes the same angle to both front wheels, replacing Engine's waypoint steer until Engine
    /// next runs.
    /// </summary>
    private void AvoidSteer(float sensitivity)
    {
        FrontLeftWheelCollider.steerAngle = avoidSpeed * sensitivity;
        FrontRightWheelCollider.steerAngle = avoidSpeed * sensitivity;
    }

    /// <summary>
    /// Three cases by motorInput. Near zero (|x| ≤ 0.05) applies Brake/250 to all wheels, e.g.
    /// 2500/250 = 10. Negative while not reversing brakes the front at full scale and the rear at
    /// half, e.g. -0.8 gives 2000 and 1000. Anything else releases all four. These values replace
    /// what Inputs and Sensors wrote.
    /// </summary>
    public void Braking()
    {

        if (Mathf.Abs(motorInput) <= 0.05f)
        {

            RearLeftWheelCollider.brakeTorque = Brake / 250;
            RearRightWheelCollider.brakeTorque = Brake / 250;
            FrontLeftWheelCollider.brakeTorque = Brake / 250;
            FrontRightWheelCollider.brakeTorque = Brake / 250;

        } else if (motorInput < 0 && !reversing)
        {

            FrontLeftWheelCollider.brakeTorque = Brake * Mathf.Abs(motorInput);
            FrontRightWheelCollider.brakeTorque = Brake * Mathf.Abs(motorInput);

            //Rear Brake

            RearLeftWheelCollider.brakeTorque = Brake * Mathf.Abs(motorInput / 2);
            RearRightWheelCollider.brakeTorque = Brake * Mathf.Abs(motorInput / 2);

        } else {

            RearLeftWheelCollider.brakeTorque = 0;
            RearRightWheelCollider.brakeTorque = 0;
            FrontLeftWheelCollider.brakeTorque = 0;
            FrontRightWheelCollider.brakeTorque = 0;

        }
    }

    /// <summary>
    /// Places and spins each wheel mesh to match its collider, every frame. Each wheel casts down
    /// from the collider centre for suspension travel plus radius, scaled by the object's height
    /// scale. A hit off the Vehicle layer puts the mesh one radius above the ground, a miss hangs
    /// it at full suspension drop, and a Vehicle-layer hit leaves it where it was.
    /// </summary>
    public void WheelAlign()
    {

        RaycastHit hitModel;
        WheelHit hit;

        // FRONT left WHEEL

        Vector3 colliderCenterPoint = FrontLeftWheelCollider.transform.TransformPoint(FrontLeftWheelCollider.center);

        FrontLeftWheelCollider.GetGroundHit(out hit);

        if (Physics.Raycast(colliderCenterPoint, -FrontLeftWheelCollider.transform.up, out hitModel, (FrontLeftWheelCollider.suspensionDistance + FrontLeftWheelCollider.radius) * transform.localScale.y))
        {

            if (hitModel.transform.gameObject.layer != LayerMask.NameToLayer("Vehicle"))
            {

                FrontLeftWheelTransform.position = hitModel.point + (FrontLeftWheelCollider.transform.up * FrontLeftWheelCollider.radius) * transform.localScale.y;

                // extension only colours the debug force line: magenta when the ground contact
                // lies within one radius below the collider centre.
                float extension = (-FrontLeftWheelCollider.transform.InverseTransformPoint(hit.point).y - FrontLeftWheelCollider.radius) / FrontLeftWheelCollider.suspensionDistance;

                Debug.DrawLine(hit.point, hit.point + (FrontLeftWheelCollider.transform.up * (hit.force / rigid.mass)), (extension <= 0.0) ? Color.magenta : Color.white);

                Debug.DrawLine(hit.point, hit.point - (FrontLeftWheelCollider.transform.forward * hit.forwardSlip), Color.green);
                Debug.DrawLine(hit.point, hit.point - (FrontLeftWheelCollider.transform.right * hit.sidewaysSlip), Color.red);

            }

        }
        else
        {

            FrontLeftWheelTransform.position = colliderCenterPoint - (FrontLeftWheelCollider.transform.up * FrontLeftWheelCollider.suspensionDistance) * transform.localScale.y;

        }

        // 360/60 is integer division giving exactly 6, so rpm × 6 is degrees per second; 100 rpm
        // over a 0.02 s frame adds 12 degrees. The angle accumulates without wrapping.
        _rotationValueFL += FrontLeftWheelCollider.rpm * (360 / 60) * Time.deltaTime;
        // Yaw is the collider's steer angle plus driftAngle divided by steeringAssistanceDivider.
        FrontLeftWheelTransform.rotation = FrontLeftWheelCollider.transform.rotation * Quaternion.Euler(_rotationValueFL, FrontLeftWheelCollider.steerAngle + (driftAngle / steeringAssistanceDivider), 0);

        //FRONT RIGHT WHEEL


        colliderCenterPoint = FrontRightWheelCollider.transform.TransformPoint(FrontRightWheelCollider.center);

        FrontRightWheelCollider.GetGroundHit(out hit);

        if (Physics.Raycast(colliderCenterPoint, -FrontRightWheelCollider.transform.up, out hitModel, (FrontRightWheelCollider.suspensionDistance + FrontRightWheelCollider.radius) * transform.localScale.y))
        {

            if (hitModel.transform.gameObject.layer != LayerMask.NameToLayer("Vehicle"))
            {

                FrontRightWheelTransform.position = hitModel.point + (FrontRightWheelCollider.transform.up * FrontRightWheelCollider.radius) * transform.localScale.y;

                float extension = (-FrontRightWheelCollider.transform.InverseTransformPoint(hit.point).y - FrontRightWheelCollider.radius) / FrontRightWheelCollider.suspensionDistance;

                Debug.DrawLine(hit.point, hit.point + (FrontRightWheelCollider.transform.up * (hit.force / rigid.mass)), (extension <= 0.0) ? Color.magenta : Color.white);

                Debug.DrawLine(hit.point, hit.point - (FrontRightWheelCollider.transform.forward * hit.forwardSlip), Color.green);
                Debug.DrawLine(hit.point, hit.point - (FrontRightWheelCollider.transform.right * hit.sidewaysSlip), Color.red);

            }

        }
        else
        {
            FrontRightWheelTransform.position = colliderCenterPoint - (FrontRightWheelCollider.transform.up * FrontRightWheelCollider.suspensionDistance) * transform.localScale.y;

        }
        _rotationValueFR += FrontRightWheelCollider.rpm * (360 / 60) * Time.deltaTime;
        FrontRightWheelTransform.rotation = FrontRightWheelCollider.transform.rotation * Quaternion.Euler(_rotationValueFR, FrontRightWheelCollider.steerAngle + (driftAngle / steeringAssistanceDivider), 0);

        //REAR LEFT WHEEL


        colliderCenterPoint = RearLeftWheelCollider.transform.TransformPoint(RearLeftWheelCollider.center);

        RearLeftWheelCollider.GetGroundHit(out hit);

        if (Physics.Raycast(colliderCenterPoint, -RearLeftWheelCollider.transform.up, out hitModel, (RearLeftWheelCollider.suspensionDistance + RearLeftWheelCollider.radius) * transform.localScale.y))
        {

            if (hitModel.transform.gameObject.layer != LayerMask.NameToLayer("Vehicle"))
            {

                RearLeftWheelTransform.position = hitModel.point + (RearLeftWheelCollider.transform.up * RearLeftWheelCollider.radius) * transform.localScale.y;

                float extension = (-RearLeftWheelCollider.transform.InverseTransformPoint(hit.point).y - RearLeftWheelCollider.radius) / RearLeftWheelCollider.suspensionDistance;

                Debug.DrawLine(hit.point, hit.point + (RearLeftWheelCollider.transform.up * (hit.force / rigid.mass)), (extension <= 0.0) ? Color.magenta : Color.white);

                Debug.DrawLine(hit.point, hit.point - (RearLeftWheelCollider.transform.forward * hit.forwardSlip), Color.green);
                Debug.DrawLine(hit.point, hit.point - (RearLeftWheelCollider.transform.right * hit.sidewaysSlip), Color.red);

            }

        }
        else
        {
            RearLeftWheelTransform.position = colliderCenterPoint - (RearLeftWheelCollider.transform.up * RearLeftWheelCollider.suspensionDistance) * transform.localScale.y;

        }

        // Rear wheels only spin; here the rotation is applied before the angle advances, so it
        // shows the previous frame's value.
        RearLeftWheelTransform.rotation = RearLeftWheelCollider.transform.rotation * Quaternion.Euler(_rotationValueRL, 0, 0);
        _rotationValueRL += RearLeftWheelCollider.rpm * (360 / 60) * Time.deltaTime;



        //REAR RIGHT WHEEL


        colliderCenterPoint = RearRightWheelCollider.transform.TransformPoint(RearRightWheelCollider.center);

        RearRightWheelCollider.GetGroundHit(out hit);

        if (Physics.Raycast(colliderCenterPoint, -RearRightWheelCollider.transform.up, out hitModel, (RearRightWheelCollider.suspensionDistance + RearRightWheelCollider.radius) * transform.localScale.y))
        {

            if (hitModel.transform.gameObject.layer != LayerMask.NameToLayer("Vehicle"))
            {

                RearRightWheelTransform.position = hitModel.point + (RearRightWheelCollider.transform.up * RearRightWheelCollider.radius) * transform.localScale.y;

                float extension = (-RearRightWheelCollider.transform.InverseTransformPoint(hit.point).y - RearRightWheelCollider.radius) / RearRightWheelCollider.suspensionDistance;

                Debug.DrawLine(hit.point, hit.point + (RearRightWheelCollider.transform.up * (hit.force / rigid.mass)), (extension <= 0.0) ? Color.magenta : Color.white);

                Debug.DrawLine(hit.point, hit.point - (RearRightWheelCollider.transform.forward * hit.forwardSlip), Color.green);
                Debug.DrawLine(hit.point, hit.point - (RearRightWheelCollider.transform.right * hit.sidewaysSlip), Color.red);

            }

        }
        else
        {
            RearRightWheelTransform.position = colliderCenterPoint - (RearRightWheelCollider.transform.up * RearRightWheelCollider.suspensionDistance) * transform.localScale.y;

        }

        RearRightWheelTransform.rotation = RearRightWheelCollider.transform.rotation * Quaternion.Euler(_rotationValueRR, 0, 0);
        _rotationValueRR += RearRightWheelCollider.rpm * (360 / 60) * Time.deltaTime;


    }

    /// <summary>
    /// Upshifts when rpm passes MaxEngineRPM - 500 (5500 by default) and the rear-left wheel is not
    /// turning backwards; downshifts when rpm drops below MinEngineRPM + 500 (1500). StartCoroutine
    /// runs ChangingGear up to its first yield at once, so changingGear is already true before the
    /// downshift check.
    /// </summary>
    public void ShiftGears()
    {
        if (currentGear < highestGear && changingGear == false && EngineRPM > MaxEngineRPM - 500 && RearLeftWheelCollider.rpm >= 0)

        {
            StartCoroutine("ChangingGear", currentGear + 1);
        }
        if (currentGear > 0 && EngineRPM < MinEngineRPM + 500 && changingGear == false)
        {
            // Every threshold Speed exceeds starts its own coroutine, so gearSpeed {0, 40, 80}
            // with Speed 50 starts changes to gears 0 and 1, and whichever resumes last sets
            // currentGear. The index chosen can be at or above the current gear.
            for (int g = 0; g < gearSpeed.Length; g++)
            {

                if (Speed > gearSpeed[g])
                {

                    StartCoroutine("ChangingGear", g);

                }

            }
        }

    }

    /// <summary>
    /// Holds changingGear true for half a second of scaled game time, then commits the gear.
    /// ShiftGears starts it by its name string, so renaming the method stops gear changes.
    /// </summary>
    IEnumerator ChangingGear(int gear)
    {

        changingGear = true;
        yield return new WaitForSeconds(0.5f);
        changingGear = false;
        currentGear = gear;
    }

    private float _rotationValueFL, _rotationValueFR, _rotationValueRL, _rotationValueRR;
    RaycastHit hit;

    /// <summary>
    /// Runs once per rendered frame, so mesh alignment, stuck timing and sensors run at frame rate
    /// while driving runs at the physics rate.
    /// </summary>
    private void Update()
    {
        WheelAlign();
        Respawn();
        Sensors();
        
    }

    /// <summary>
    /// Called each physics step while a collider stays in trigger contact with this car; a
    /// BrakeZone-tagged object keeps the flag set.
    /// </summary>
    private void OnTriggerStay(Collider collider)
    {

        if (collider.gameObject.tag == "BrakeZone")
        {

            breakZone = true;

        }

    }

    /// <summary>
    /// Leaving the zone lets FixedUpdate resume driving; the huge brake torques stay on the
    /// colliders until Inputs and Braking overwrite them in the next physics step.
    /// </summary>
    private void OnTriggerExit(Collider collider)
    {

        if (collider.gameObject.tag == "BrakeZone")
        {

            breakZone = false;

        }

    }
}
