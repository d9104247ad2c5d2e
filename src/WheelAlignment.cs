/*
 * Makes a visible wheel follow its WheelCollider's orientation, steer angle and spin.
 */
using UnityEngine;

public class WheelAlignment : MonoBehaviour
{

    /**** Variable declaration **/
    public WheelCollider correspondingCollider;

    public float rotationValue = 0f;
    RaycastHit hit = new RaycastHit();

    public float tresHold = 0.55f;
    Vector3 wheelPos;

    void Update()
    {
        transform.rotation = correspondingCollider.transform.rotation * Quaternion.Euler(rotationValue, correspondingCollider.steerAngle, 0.0f);
        // rpm × 6 converts revolutions per minute to degrees per second, since 360/60 = 6.
        rotationValue += correspondingCollider.rpm * 6 * Time.deltaTime;
    }
}
