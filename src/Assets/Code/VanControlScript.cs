/*
 * Drives a four-wheeled van with WheelColliders from keyboard input and keeps the visible wheel
 * meshes in step with the colliders. FixedUpdate scales friction, drive torque and steering lock
 * by speed, applies the brakes and smooths the steering, then adds a tilt-based torque through
 * AntiRoll. Update places and spins the wheel meshes from the collider state and the smoothed
 * steer angle. Awake registers the van with VehicleManagerScript and hides it, and that manager
 * calls resetPhysics to place the van when switching vehicles.
 */
using UnityEngine;

public class VanControlScript : MonoBehaviour
{

    public WheelCollider frontLeftWheel;
    public WheelCollider frontRightWheel;
    public WheelCollider rearLeftWheel;
    public WheelCollider rearRightWheel;

    public GameObject frontLeftWheelGO;
    public GameObject frontRightWheelGO;
    public GameObject rearLeftWheelGO;
    public GameObject rearRightWheelGO;
    public GameObject chassisGO;

    /// <summary>
    /// Drive torque at standstill. It falls linearly to 0 at maxSpeed.
    /// </summary>
    public float acceleration;
    /// <summary>
    /// Steering lock in degrees, interpolated between these two values by speed.
    /// </summary>
    public float steerAngleAtZero;
    public float steerAngleAtMaxSpeed;
    public float brakeStrength;
    public float handbrakeStrength;
    /// <summary>
    /// The speed at which speedFactor reaches 1. FixedUpdate divides by it, so it must be non-zero.
    /// </summary>
    public float maxSpeed = 25.0f;

    public float stiffnessAtZero = 1.0f;
    public float stiffnessAtMaxSpeed = 0.01f;

    /// <summary>
    /// Time constant of the steering smoothing. FixedUpdate divides by it, so it must be non-zero.
    /// </summary>
    public float timeToTargetSteer = 0.3f;
    public float pitchAntiRollStrength = 100.0f;
    public float rollAntiRollStrength = 100.0f;

    /// <summary>
    /// Copy of currentSteer that Update uses for the visible front wheels. currentSteer is the
    /// smoothed angle given to the colliders.
    /// </summary>
    private float displaySteer;
    private float currentSteer;

    public GameObject m_brakelightLeft;
    public GameObject m_brakelightRight;

    /// <summary>
    /// Local positions cached in Awake. resetPhysics uses the wheel offsets to place each wheel
    /// around a new chassis pose.
    /// </summary>
    private Vector3 m_chassisLocalPosition = Vector3.zero;
    private Vector3 m_wheelLocalPositionFL = Vector3.zero;
    private Vector3 m_wheelLocalPositionFR = Vector3.zero;
    private Vector3 m_wheelLocalPositionRL = Vector3.zero;
    private Vector3 m_wheelLocalPositionRR = Vector3.zero;

    /// <summary>
    /// Spin angle in degrees for each wheel: 0 front left, 1 front right, 2 rear left, 3 rear
    /// right, matching the indices Update passes.
    /// </summary>
    float[] m_wheelRotation = new float[4];

    public Vector3 m_fakeCOG = Vector3.zero;

    void Awake()
    {
        m_chassisLocalPosition = chassisGO.transform.localPosition;
        m_wheelLocalPositionFL = frontLeftWheel.gameObject.transform.localPosition;
        m_wheelLocalPositionFR = frontRightWheel.gameObject.transform.localPosition;
        m_wheelLocalPositionRL = rearLeftWheel.gameObject.transform.localPosition;
        m_wheelLocalPositionRR = rearRightWheel.gameObject.transform.localPosition;

        // Publishes this van through VehicleManagerScript's static fields, which that script reads
        // when switching vehicles.
        VehicleManagerScript.m_truckGO = gameObject;
        VehicleManagerScript.m_truckController = this;

        chassisGO.rigidbody.centerOfMass = m_fakeCOG;

        // The van starts hidden. Unity runs Start, which points the camera at the chassis, only
        // once the object is first activated.
        gameObject.SetActive(false);
    }

    void Start()
    {
        DynamicCameraMover.m_instance.setTarget(chassisGO);
    }

    public void resetPhysics(Vector3 position, Quaternion rotation, Vector3 velocity, Vector3 angularVelocity)
    {
        // The chassis and all wheels get the given linear velocity, but only the chassis keeps an
        // angular velocity. Each wheel goes to position plus rotation times its cached offset:
        // offset (1,0,2) turned 90° about Y lands at position plus (2,0,-1).
        chassisGO.rigidbody.velocity = velocity;
        chassisGO.rigidbody.angularVelocity = angularVelocity;

        frontLeftWheel.gameObject.rigidbody.velocity = velocity;
        frontLeftWheel.gameObject.rigidbody.angularVelocity = Vector3.zero;
        frontRightWheel.gameObject.rigidbody.velocity = velocity;
        frontRightWheel.gameObject.rigidbody.angularVelocity = Vector3.zero;
        rearLeftWheel.gameObject.rigidbody.velocity = velocity;
        rearLeftWheel.gameObject.rigidbody.angularVelocity = Vector3.zero;
        rearRightWheel.gameObject.rigidbody.velocity = velocity;
        rearRightWheel.gameObject.rigidbody.angularVelocity = Vector3.zero;

        chassisGO.transform.position = position;
        chassisGO.transform.rotation = rotation;
        frontLeftWheel.gameObject.transform.position = position + rotation * m_wheelLocalPositionFL;
        frontLeftWheel.gameObject.transform.rotation = rotation;
        frontRightWheel.gameObject.transform.position = position + rotation * m_wheelLocalPositionFR;
        frontRightWheel.gameObject.transform.rotation = rotation;
        rearLeftWheel.gameObject.transform.position = position + rotation * m_wheelLocalPositionRL;
        rearLeftWheel.gameObject.transform.rotation = rotation;
        rearRightWheel.gameObject.transform.position = position + rotation * m_wheelLocalPositionRR;
        rearRightWheel.gameObject.transform.rotation = rotation;
    }

    void FixedUpdate()
    {
        float rearWheelPower = 0;
        float brakePower = 0;
        float handbrakePower = 0;
        float steerPower = 0;

        // Example: a speed of 10 with maxSpeed 25 gives a factor of 0.4. Default stiffness is then
        // 1 + (0.01 - 1) * 0.4 = 0.604, and motor torque is 0.6 of acceleration. At or above
        // maxSpeed the motor gives no torque.
        float carSpeed = chassisGO.rigidbody.velocity.magnitude;
        float speedFactor = carSpeed / maxSpeed;
        speedFactor = Mathf.Clamp(speedFactor, 0.0f, 1.0f);

        float wheelStiffness = Mathf.Lerp(stiffnessAtZero, stiffnessAtMaxSpeed, speedFactor);//important
        float rearWheelMotorTorque = Mathf.Lerp(acceleration, 0.0f, speedFactor);
        float steerAngleForSpeed = Mathf.Lerp(steerAngleAtZero, steerAngleAtMaxSpeed, speedFactor);

        // WheelFrictionCurve is a struct, so a copy is edited and assigned back. The front-left
        // forward curve with the new stiffness becomes both the forward and the sideways friction
        // of all four wheels.
        WheelFrictionCurve fwfc = frontLeftWheel.forwardFriction;
        fwfc.stiffness = wheelStiffness;

        frontLeftWheel.forwardFriction = fwfc;
        frontRightWheel.forwardFriction = fwfc;
        rearLeftWheel.forwardFriction = fwfc;
        rearRightWheel.forwardFriction = fwfc;

        frontLeftWheel.sidewaysFriction = fwfc;
        frontRightWheel.sidewaysFriction = fwfc;
        rearLeftWheel.sidewaysFriction = fwfc;
        rearRightWheel.sidewaysFriction = fwfc;

        // Up drives the rear wheels, and holding either Shift with it reverses the torque.
        if (Input.GetKey(KeyCode.UpArrow))
        {
            if(Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
            {
                rearWheelPower = -1.0f;
            }
            else
            {
                rearWheelPower = 1.0f;
            }
        }

        // Down brakes all four wheels and lights both brake lights. The lights switch off on any
        // step where Down is not held.
        if (Input.GetKey(KeyCode.DownArrow))
        {
            brakePower = 1.0f;
            m_brakelightLeft.SetActive(true);
            m_brakelightRight.SetActive(true);
        }
        else
        {
            m_brakelightLeft.SetActive(false);
            m_brakelightRight.SetActive(false);
        }

        // Either Control key adds handbrake torque to the rear wheels only, on top of any foot
        // brake.
        if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
        {
            handbrakePower = 1.0f;
        }

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            steerPower = -1.0f;
        }

        // With both arrows held, Right is checked last and wins.
        if (Input.GetKey(KeyCode.RightArrow))
        {
            steerPower = 1.0f;
        }

        rearLeftWheel.motorTorque = (rearWheelPower * rearWheelMotorTorque);
        rearRightWheel.motorTorque = (rearWheelPower * rearWheelMotorTorque);

        
        //control the current steer angle so it doesnt snap so quickly
        float targetSteer = steerPower * steerAngleForSpeed;
        float targetSteerDifference = targetSteer - currentSteer; //the difference between our steer and our current steer
        float targetSteerChangeSpeed = targetSteerDifference / timeToTargetSteer;//how quickly we want to steer to move towards the difference target
        // Each step closes the gap by dt / timeToTargetSteer of its size. For a 20° target from 0
        // with 0.3 s and a 0.02 s fixed step, the angle moves by 1.33°. Time.deltaTime inside
        // FixedUpdate is the fixed step.
        currentSteer += targetSteerChangeSpeed * Time.deltaTime;//the change in time since last frame
        
        displaySteer = currentSteer;
        frontLeftWheel.steerAngle = currentSteer;
        frontRightWheel.steerAngle = currentSteer;

        //notes on the above code stolen from http://answers.unity3d.com/questions/306402/steering-is-snapping-causes-car-to-skid-sideways.html

        //displaySteer is just the currentSteer variable changed during testing

        
        frontLeftWheel.brakeTorque = brakePower * brakeStrength;
        // The foot brake acts equally on all four wheels, and the handbrake is then added on the
        // rear pair.
        frontRightWheel.brakeTorque = brakePower * brakeStrength;
        rearLeftWheel.brakeTorque = brakePower * brakeStrength;
        rearRightWheel.brakeTorque = brakePower * brakeStrength;

        rearLeftWheel.brakeTorque += handbrakePower * handbrakeStrength;
        rearRightWheel.brakeTorque += handbrakePower * handbrakeStrength;

        AntiRoll();
    }

    void AntiRoll()
    {
        Vector3 localAngularVelocity = chassisGO.transform.InverseTransformDirection(chassisGO.rigidbody.angularVelocity);

        float pitchAmount = localAngularVelocity.x;
        float rollAmount = localAngularVelocity.z;//car, for some reason, has the z axis ingame and the x axis in physics swapped around

        // Forward·up measures pitch and right·up measures roll. Both are 0 when the chassis is
        // level and ±1 when it points straight up or down, and each is scaled by its strength
        // field.
        float pitchUpDotProduct = Vector3.Dot(chassisGO.transform.forward, Vector3.up);
        float rollUpDotProduct = Vector3.Dot(chassisGO.transform.right, Vector3.up);

        chassisGO.rigidbody.AddRelativeTorque(pitchUpDotProduct * pitchAntiRollStrength, 0, -rollUpDotProduct * rollAntiRollStrength);//use local angular velocity with dot product to calculate our anti roll
    }

    void Update()
    {
        // The front meshes use the smoothed steer angle, and the rear meshes never steer.
        UpdateWheel(0, frontLeftWheelGO, frontLeftWheel, displaySteer);
        UpdateWheel(1, frontRightWheelGO, frontRightWheel, displaySteer);
        UpdateWheel(2, rearLeftWheelGO, rearLeftWheel, 0);
        UpdateWheel(3, rearRightWheelGO, rearRightWheel, 0);
    }

    void UpdateWheel(int wheelIndex, GameObject wheelGO, WheelCollider wheelCollider, float steer)
    {
        Vector3 wheelPosition = wheelCollider.transform.position;

        WheelHit wheelHit;

        // On the ground, the mesh moves along the collider's up axis until its centre is one
        // radius above the contact point. In the air it hangs the full suspension distance below
        // the collider.
        if (wheelCollider.GetGroundHit(out wheelHit))
        {
            //transform position = dotProdof that stuff minus radius(?). positiveness of stuff is whether the wheel is above or below the ground
            //this code is from http://answers.unity3d.com/questions/38038/getting-wheel-gameobjects-to-follow-wheelcollider.html
            wheelPosition = wheelPosition - wheelCollider.transform.up * (Vector3.Dot(wheelCollider.transform.position - wheelHit.point, wheelCollider.transform.up) - wheelCollider.radius);
        }
        else
        {
            wheelPosition = wheelPosition - (wheelCollider.transform.up * wheelCollider.suspensionDistance);
        }

        // Steering turns the mesh about the collider's up axis, and the spin below is then
        // composed on top.
        Quaternion steerRotation = Quaternion.AngleAxis(steer, wheelCollider.transform.up);

        wheelGO.transform.rotation = steerRotation * wheelCollider.transform.rotation;

        // Converts rpm to degrees for this frame: 120 rpm over 0.02 s gives 120 * 360 * 0.02 / 60
        // = 14.4°. The clamp to ±180 lets the single 360 wrap below keep the angle near 0..360.
        float rotationAmount = ((360 * wheelCollider.rpm) * Time.deltaTime) / 60;
        rotationAmount = Mathf.Clamp(rotationAmount, -180, 180);

        m_wheelRotation[wheelIndex] += rotationAmount;
        if (m_wheelRotation[wheelIndex] > 360)
        {
            m_wheelRotation[wheelIndex] -= 360;
        }
        else if (m_wheelRotation[wheelIndex] < 0)
        {
            m_wheelRotation[wheelIndex] += 360;
        }
        Quaternion rotationQuaternion = Quaternion.AngleAxis(m_wheelRotation[wheelIndex], wheelGO.transform.right);

        wheelGO.transform.rotation = rotationQuaternion * wheelGO.transform.rotation;

        wheelGO.transform.position = wheelPosition;


        //display steer is keeping track of the currentSteer after it has had all its target steering issues fixed, and applying that
        //to the wheel's rotation quarterion so the wheel appears to be smoothly transitioning between angles instead of snapping abruptly
    }
}
