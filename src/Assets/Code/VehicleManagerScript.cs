/*
 * Switches the player between the chopper and the van. Update turns an S key press into a pending
 * request, and other code can request a switch with a spawn position through requestTruck or
 * requestChopper. FixedUpdate carries out the request in the next physics step and clears both
 * flags. Each switch hides one vehicle, shows the other, hands over pose and velocities, and
 * retargets the camera. The static vehicle fields must be set before any switch; the van sets its
 * own in Awake.
 */
using UnityEngine;

public class VehicleManagerScript : MonoBehaviour {

    public static HeliController m_chopperController;
    public GameObject m_powerupGO;
    public GameObject m_altimeterGO;
    public GameObject m_kickupGO;
    public static GameObject m_truckGO;
    public static VanControlScript m_truckController;

    /// <summary>
    /// Tracks which vehicle the S key switches away from. Only FixedUpdate changes it.
    /// </summary>
    bool m_chopperActive = true;

    bool m_switchToTruckRequest = false;
    bool m_switchToChopperRequest = false;

    /// <summary>
    /// Spawn point for the pending switch. A later request in the same step overwrites it.
    /// </summary>
    Vector3 m_requestSpawnPosition = Vector3.zero;

    public static VehicleManagerScript m_instance = null;

    public static GameObject m_chopperGO = null;

	// Use this for initialization
    void Awake()
    {
        m_instance = this;
	}
	
    void FixedUpdate()
    {
        // If both requests are pending in one step, the truck switch runs first and the chopper
        // switch then reverses it, leaving the chopper active.
        if(m_switchToTruckRequest)
        {
            SwitchToTruck();
            m_chopperActive = false;
        }

        if(m_switchToChopperRequest)
        {
            SwitchToChopper();
            m_chopperActive = true;
        }

        m_switchToTruckRequest = false;
        m_switchToChopperRequest = false;
    }

    void Update()
    {
        // S is ignored while a request is pending, so one press cannot queue a second switch
        // before FixedUpdate runs.
        if (Input.GetKeyDown(KeyCode.S) && !m_switchToTruckRequest && !m_switchToChopperRequest)
        {
            if (m_chopperActive)
            {
                m_switchToTruckRequest = true;
                m_requestSpawnPosition = m_chopperGO.transform.position;
            }
            else
            {
                m_switchToChopperRequest = true;
                m_requestSpawnPosition = m_truckController.chassisGO.transform.position;
            }
        }
    }

    void SwitchToTruck()
    {
        m_chopperGO.SetActive(false);
        m_powerupGO.SetActive(false);
        m_altimeterGO.SetActive(false);
        m_kickupGO.SetActive(false);

        m_truckGO.SetActive(true);

        // The van takes the chopper's rotation and velocities, read after the chopper was
        // deactivated.
        m_truckController.resetPhysics(m_requestSpawnPosition, m_chopperGO.transform.rotation
            , m_chopperGO.rigidbody.velocity, m_chopperGO.rigidbody.angularVelocity);

        DynamicCameraMover.m_instance.setTarget(m_truckController.chassisGO);
    }

    void SwitchToChopper()
    {
        m_truckGO.SetActive(false);

        // The van's pose and velocities are copied before the chopper is shown.
        m_chopperGO.transform.position = m_requestSpawnPosition;
        m_chopperGO.transform.rotation = m_truckController.chassisGO.transform.rotation;
        m_chopperGO.rigidbody.velocity = m_truckController.chassisGO.rigidbody.velocity;
        m_chopperGO.rigidbody.angularVelocity = m_truckController.chassisGO.rigidbody.angularVelocity;
        

        m_chopperGO.SetActive(true);
        m_powerupGO.SetActive(true);
        m_altimeterGO.SetActive(true);
        m_kickupGO.SetActive(true);

        DynamicCameraMover.m_instance.setTarget(m_chopperGO);
    }

    public void requestTruck(Vector3 requestSpawnPosition)
    {
        // Unlike the S key path, this does not check for a pending request or for which vehicle is
        // active.
        m_switchToTruckRequest = true;
        m_requestSpawnPosition = requestSpawnPosition;
    }

    public void requestChopper(Vector3 requestSpawnPosition)
    {
        m_switchToChopperRequest = true;
        m_requestSpawnPosition = requestSpawnPosition;
    }
}
