/*
 * Drives a car along a loop of waypoints taken from the children of pathGroup. It steers the first
 * two wheel colliders toward the current waypoint and switches motor and brake torque to hold a
 * speed cap. Update runs GetSteer and then RunJeep only while IsRunnable is true, and other
 * components clear or set that flag to halt or resume the car. A coroutine samples the position
 * every ResetTime seconds, and if the car has not moved in x and z, ResetMe returns it to its
 * start pose and first waypoint. Start must run before Update can index path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AI_Car : MonoBehaviour
{
    //Speed Handling
    public float speed;
    private float currentSpeed1 = 0f;
    private float currentSpeed = 0f;
    public float maxTroque = 20f;
    public float TurnSpeed = 6f;
    public float MaxSpeed = 25f;
    /// <summary>
    /// Cap that RunJeep compares with speed in km/h; GetSteer switches it between TurnSpeed and
    /// MaxSpeed every frame.
    /// </summary>
    private float topSpeed = 25f;
    private float brakeTorque = 500f;
    private float maxsteer = 50f;

    public float distance;


    //Center Of Mass
    public Vector3 centerofMass1;
    public Rigidbody MyCarRB;

    //Wheel Declaration
    public WheelCollider[] WheelColliders;
    private List<Transform> path;


    public Transform pathGroup;
    /// <summary>
    /// Index into path of the waypoint being chased; it wraps to 0 after the last one.
    /// </summary>
    public int curentObj = 0;

    //Accident Handling
    public bool IsRunnable = false;
    private Vector3 MyOldPosition;
    private Quaternion MyOldRotation;
    private Vector3 MyLastPosition;


    private float ResetTime = 10.0f;
    public bool Reset = true;

    //CurrentObj take a new primary current value to defend when reset
    private int DefaultValue;


    /*********************** Custom Functions *******************************/
    public void Start()
    {
        MyOldPosition = transform.position;
        MyOldRotation = transform.rotation;
        MyCarRB.centerOfMass = this.centerofMass1;
        GetPath();
        IsRunnable = true;
        // Baseline for the first stuck check, set before the coroutine starts so the first
        // comparison measures from the start position.
        this.MyLastPosition = this.transform.position;
        StartCoroutine("AccidentCheck");
        // Captures the starting waypoint set in the inspector so ResetMe can restore it.
        this.DefaultValue = this.curentObj;
    }

    private void Update()
    {
        if (IsRunnable)
        {
            GetSteer();
            RunJeep();
        }
    }

    /************ Get Path From Editor ****************************/
    void GetPath()
    {
        Transform[] pathTransforms = pathGroup.GetComponentsInChildren<Transform>();
        path = new List<Transform>();

        for (int i = 0; i < pathTransforms.Length; i++)
        {
            // GetComponentsInChildren includes the group's own transform, so it is excluded here;
            // nested children stay, in hierarchy order.
            if (pathTransforms[i] != pathGroup)
            {
                path.Add(pathTransforms[i]);
            }
        }
    }

    /*************Calculate Angle To Get SteerRight Speed ****************/
    void GetSteer()
    {

        // The target is moved to the car's own height so only the horizontal offset affects
        // steering.
        Vector3 relativeVector = transform.InverseTransformPoint(new Vector3(path[curentObj].position.x, transform.position.y, path[curentObj].position.z));

        // x over magnitude is the sine of the angle to the target, scaled to plus or minus
        // maxsteer; a point 10 right and 10 ahead gives 10/14.14 × 50 ≈ 35.4 degrees.
        float newSteer = (relativeVector.x / relativeVector.magnitude) * maxsteer;

        WheelColliders[0].steerAngle = newSteer;
        WheelColliders[1].steerAngle = newSteer;

        // Advancing uses this frame's distance, so steering switches to the next waypoint on the
        // next frame.
        if (relativeVector.magnitude <= distance)
        {
            curentObj++;
        }

        if (curentObj >= path.Count)
        {
            curentObj = 0;
        }

        // Within 5 units of the target, speed is capped at TurnSpeed so the car slows into the
        // waypoint.
        if (relativeVector.magnitude <= 5f)
        {
            topSpeed = TurnSpeed;

        }
        else
        {
            topSpeed = MaxSpeed;
        }
    }

    /****** Add Troque and Brake Torque To Handle Acceleration ***********/
    void RunJeep()
    {
        speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f; // Rigidbody velocity magnitude converted from m/s to km/h
        // At 8 m/s, speed is 28.8 km/h, which is above a cap of 25, so torque is cut and brakes
        // are applied until the speed drops back.
        if (speed <= topSpeed)
        {
            foreach (WheelCollider WC in WheelColliders)
            {
                WC.brakeTorque = 0;
            }

            foreach (WheelCollider WC in WheelColliders)
            {
                WC.motorTorque = maxTroque;
            }
        }
        else
        {
            foreach (WheelCollider WC in WheelColliders)
            {
                WC.motorTorque = 0;
            }

            foreach (WheelCollider WC in WheelColliders)
            {
                WC.brakeTorque = brakeTorque;
            }
        }
    }
    public void ResetMe()
    {
        // When Reset is false, a stuck car stays where it is.
        if (Reset)
        {
            transform.position = MyOldPosition;
            transform.rotation = MyOldRotation;
            curentObj = DefaultValue;
            IsRunnable = true;
        }

    }
    IEnumerator AccidentCheck()
    {
        while (true)
        {
            yield return new WaitForSeconds(ResetTime);

            double x = System.Math.Round(this.transform.position.x, 2);
            double z = System.Math.Round(this.transform.position.z, 2);

            double lastX = System.Math.Round(MyLastPosition.x, 2);
            double lastZ = System.Math.Round(MyLastPosition.z, 2);

            // Rounding to two decimals makes tiny drift count as standing still; a car halted by
            // Acci_Check also stands still, so after one interval it is reset and made runnable
            // again.
            if (lastX == x && lastZ == z)
            {
                ResetMe();
            }
            MyLastPosition = this.transform.position;
        }
    }


    /*Breaking Function*/
    public void BreakCar()
    {

        foreach (WheelCollider WC in WheelColliders)
        {
            WC.motorTorque = 0;
        }

        foreach (WheelCollider WC in WheelColliders)
        {
            // Applies the same halt that Acci_Check applies on contact, but without clearing
            // IsRunnable, so a runnable car's next RunJeep overwrites these values.
            WC.brakeTorque = 90000;
        }
    }
}
