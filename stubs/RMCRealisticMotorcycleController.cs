// Stand-in for the motorcycle controller asset, which can't be had here: only the members the game
// calls, and the work behind them. Each fixed step the touch buttons that RCCMobileButtons holds (or
// the tilt) drive the wheel colliders; Speed is the body's speed in km/h.
using UnityEngine;

public class RMCRealisticMotorcycleController : MonoBehaviour
{
    public static bool Boost;
    public WheelCollider FrontWheelCollider;
    public WheelCollider RearWheelCollider;
    public GameObject Booster;
    public float EngineTorque = 1500f;
    public float BrakeTorque = 3000f;
    public float SteerAngle = 40f;
    public bool mobilecontroller;
    public bool useAccelerometerForSteer;

    public float Speed
    {
        get { return GetComponent<Rigidbody>().velocity.magnitude * 3.6f; }
    }

    void FixedUpdate()
    {
        if (!mobilecontroller)
            return;
        RCCMobileButtons buttons = FindObjectOfType<RCCMobileButtons>();
        float steer = useAccelerometerForSteer ? Input.acceleration.x : Pressed(buttons.rightButton) - Pressed(buttons.leftButton);
        RearWheelCollider.motorTorque = EngineTorque * (Boost ? 1 : Pressed(buttons.gasButton));
        RearWheelCollider.brakeTorque = BrakeTorque * Pressed(buttons.brakeButton);
        FrontWheelCollider.steerAngle = SteerAngle * steer;
    }

    float Pressed(GameObject button)
    {
        return button.GetComponent<RCCUIController>().input;
    }
}
