using UnityEngine;


/// <summary>
/// Per-wheel driver: every frame it copies accelerator, steering and brake input from m_controls
/// onto the WheelCollider on the same object.
/// </summary>
public class WheelControlScript : MonoBehaviour
{
    // The variability of steering angle, assuming 'steer angle' variable in the script returns the current steer angle multiplier
    public float m_steer = 40;

    // Brake torque value, how much this particular wheel slows the car down when the brake button is pressed
    public float m_brakeStrength = 200;

    // Same as above, but for the handbrake
    public float m_handbrakeStrength = 300;

    // The amount of motor torque applied to this wheel.
    public float m_power = 100;

    public ParticleSystem m_smokeParticles;

    // Private references
    WheelCollider m_wheelCollider;

    // Public refereneces
    public CarControlScript m_controls;

    void Awake()
    {
        // Get the wheel collider on this object
        m_wheelCollider = GetComponent<WheelCollider>();

        // Update dereferences the collider every frame, so without one the object is deactivated,
        // which also stops Update from running.
        if (null == m_wheelCollider)
        {
            Debug.LogError("Failed to find wheel collider!");
            gameObject.SetActive(false);
        }

        // Emission starts off, so a wheel that never gets throttle never smokes.
        StopSmoke();
    }

    void Update()
    {
        // Update this wheel's state from the controls object reference
        UpdateDriven();
        UpdateSteerable();
        UpdateBrakes();
    }

    void UpdateDriven()
    {
        // Apply accelerator pedal input as motor torque, and smoke while it is significant
        m_wheelCollider.motorTorque = m_controls.m_accelerator * m_power;

        // Smoke follows throttle, not wheel slip. Abs lets reverse torque smoke too. With the
        // default power of 100, an accelerator of 0.005 gives 0.5 and stays clear.
        if (Mathf.Abs(m_wheelCollider.motorTorque) > 1.0f)
        {
            StartSmoke();
        }
        else
        {
            StopSmoke();
        }
    }

    void UpdateSteerable()
    {
        // Wheel colliders need to have their angle (y-value not x) directly updated, so we modify it based on the steering input
        m_wheelCollider.steerAngle = m_controls.m_visualSteering * m_steer;
    }

    void UpdateBrakes()
    {
        // Brake torque is the combination of the brake button and the handbrake button applied to the entered brake strength values
        m_wheelCollider .brakeTorque = (m_controls.m_brake * m_brakeStrength)  + (m_controls.m_handbrake * m_handbrakeStrength);
    }

    void StartSmoke()
    {
        // Smoke particles are optional, so both smoke calls do nothing when none are assigned.
        if (null != m_smokeParticles)
        {
            m_smokeParticles.enableEmission = true;
        }
    }

    void StopSmoke()
    {
        if (null != m_smokeParticles)
        {
            m_smokeParticles.enableEmission = false;
        }
    }
}
