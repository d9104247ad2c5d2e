/*
 * Trigger on a child of an AI car that halts the parent car when a Bike- or AI_Car-tagged collider
 * enters and lets it drive again once such a collider leaves. Halting zeroes the velocity, clears
 * IsRunnable so AI_Car.Update stops driving, and clamps the wheels with a large brake torque.
 */
using UnityEngine;

public class Acci_Check : MonoBehaviour
{
    /* Need to Connect Script with AI Cars to Controll Them*/
    AI_Car ParentCar;
    void Start()
    {
        // The parent object must carry AI_Car; otherwise GetComponent leaves ParentCar null.
        ParentCar = transform.parent.gameObject.GetComponent<AI_Car>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Bike")
        {
            Debug.Log(transform.tag);
            // Inactive parent cars are left untouched.
            if (ParentCar.gameObject.activeSelf)
            {
                ParentCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
                ParentCar.IsRunnable = false;
                foreach (WheelCollider WC in ParentCar.WheelColliders)
                {
                    WC.motorTorque = 0;
                }

                foreach (WheelCollider WC in ParentCar.WheelColliders)
                {
                    WC.brakeTorque = 90000;
                }
            }
        }

        if (other.gameObject.tag == "AI_Car")
        {
            if (ParentCar.gameObject.activeSelf)
            {
                ParentCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
                ParentCar.IsRunnable = false;
                foreach (WheelCollider WC in ParentCar.WheelColliders)
                {
                    WC.motorTorque = 0;
                }

                foreach (WheelCollider WC in ParentCar.WheelColliders)
                {
                    WC.brakeTorque = 90000;
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Any exit by either tag resumes the car and releases the brakes; RunJeep reapplies motor
        // torque on the next Update.
        if (other.gameObject.tag == "AI_Car" || other.gameObject.tag == "Bike")
        {
            if (ParentCar.gameObject.activeSelf)
            {
                ParentCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
                ParentCar.IsRunnable = true;
                foreach (WheelCollider WC in ParentCar.WheelColliders)
                {
                    WC.brakeTorque = 0;
                }
            }
        }
    }

}
