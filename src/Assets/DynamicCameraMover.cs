using UnityEngine;

public class DynamicCameraMover : MonoBehaviour
{
	public Camera m_subCamera;
	
	// This is an internal game object that points to the target we're trying to move to
	// The camera physically moves towards this point
	public GameObject m_cameraTargetGO;
	// The vehicle we're trying to view
	public GameObject m_targetVehicleGO;
	
	// This controls the distance of field of focus - it is the most distant point of interest to the heli
	public GameObject m_dofControllerGO;
	
	// A local reference to the current chopper - debugging
	private GameObject m_heliGO;

	// Distance from the target vehicle. Unused atm in preference to auto-zoom
	public float m_distanceFromChopper = 4.65f;
	
	// Inputs
	public Vector3 m_cameraOffsetDirection = new Vector3(1.0f, 0.6f, -1.0f);
	public float m_fovAtZero = 60.0f;
	public float m_fovAtMax = 80.0f;
	public float m_distanceAtZero = 4.0f;
	public float m_distanceAtMax = 12.0f;
	public float m_maximumSpeed = 10.0f;
	public float m_lookAhead = 3.0f;
	public float m_inertia = 1.0f;
	public float m_verticalLookAhead = 1.0f;
	public float m_dofInertia = 0.3f;
	
	// Temporary stats
	private float m_currentDistance;
	private float m_currentFOV;
	
	private Vector3 m_currentOffset = new Vector3(0.0f, 0.0f, 0.0f);
	
	
	public static DynamicCameraMover m_instance = null;

	void Awake()
	{
		//Setup the singleton - there can be only one camera / chopper
		m_instance = this;
		// The last mover to Awake becomes both the singleton and the CameraManager's target.
		CameraManager.m_cameraToLookAt = this.gameObject;
	}
	
	/// <summary>
	/// target must not be null. A previous vehicle is deregistered first, so only the current
	/// vehicle is a point of interest.
	/// </summary>
	public void setTarget(GameObject target)
	{
		// This is a bit of a hack, but it works...
		// If we don't have a target, the camera will otherwise approach the initial point rapidly
		// If you move the start point (say for different levels), update this.
		if(m_targetVehicleGO == null)
		{
			m_dofControllerGO.transform.position = target.transform.position;
		}
		else
		{
			PointOfInterestSystemScript.m_instance.deregisterPointOfInterest(m_targetVehicleGO);
		}

		m_targetVehicleGO = target;
		PointOfInterestSystemScript.m_instance.registerPointOfInterest(m_targetVehicleGO);
	}
	
	// Use this for initialization
	void Start()
	{
		// Normalise the camera direction and store it - then use it in Update to move the camera
		m_cameraOffsetDirection.Normalize();
		
		// Initialise the distance and FOV
		m_currentDistance = m_distanceAtZero;
		m_currentFOV = m_fovAtZero;
	}
	
	// Update is called once per frame
	void LateUpdate()
	{
		if(m_targetVehicleGO == null)
		{
			return;
		}
		
		// Start over-riding here - this, followed by the update to the transfom, should save doing the vehicle camera logic
		
		// We want to set a point based on velocity ++ that the target object should look at
		// Have this snapping to the body of the chopper (camera target chases chopper, camera always looks at vehicle)
		Vector3 lookAtPosition;
		Vector3 cameraPosition;
		Vector3 cameraOffset;
		
		Vector3 heliVelocity = Vector3.zero;
		if(m_targetVehicleGO.rigidbody != null)
		{
			heliVelocity = m_targetVehicleGO.rigidbody.velocity;
		}
		// Get the magnitude of velocity - this is the speed
	    float heliSpeed = heliVelocity.magnitude;
		// Clamp it between 0 and 1, based on expected maximum speed to get our heli speed multiplier
		float speedMultiplier = Mathf.Clamp01(heliSpeed / m_maximumSpeed);
		
		float distance = Mathf.Lerp(m_distanceAtZero, m_distanceAtMax, speedMultiplier);
		float fov = Mathf.Lerp(m_fovAtZero, m_fovAtMax, speedMultiplier);
		
		Vector3 normalisedVelocity = heliVelocity.normalized;
		
		cameraOffset = normalisedVelocity * (speedMultiplier * m_lookAhead);
		// Reduce the vertical
		cameraOffset.y = normalisedVelocity.y * (speedMultiplier * m_verticalLookAhead);
		// Don't look behind you
		if(cameraOffset.z > 0.0f)
		{
			cameraOffset.z = 0.0f;
		}
		
		// Perform smoothing on distance and fov
		m_currentDistance = GlobalUtilityScript.MoveTowardsValue(distance, m_currentDistance, Time.deltaTime, m_inertia);
		m_currentFOV = GlobalUtilityScript.MoveTowardsValue(fov, m_currentFOV, Time.deltaTime, m_inertia);
		// Smoothing here stops the zoom and look-ahead from jumping when the speed changes
		// abruptly.
		m_currentOffset = GlobalUtilityScript.MoveTowardsValue(cameraOffset, m_currentOffset, Time.deltaTime, m_inertia);

		
		
		// Start with the dummy camera target
		
		// Offset the camera target
		m_cameraTargetGO.transform.position = m_targetVehicleGO.transform.position + (m_currentOffset);

		// Update the POI system before we attempt to get the most distant POI
		PointOfInterestSystemScript.m_instance.manualUpdate();
		
		// Move the camera itself
		lookAtPosition 	= m_targetVehicleGO.transform.position;
		// The camera keeps a fixed direction from the vehicle itself. The smoothed offset only
		// moves m_cameraTargetGO.
		cameraPosition = lookAtPosition + m_cameraOffsetDirection * m_currentDistance;
		this.transform.position = cameraPosition;
		
		this.transform.LookAt(lookAtPosition);
		
		// This must follow the move and the LookAt, because the query uses the camera's new
		// position and forward.
		GameObject pointOfInterest = PointOfInterestSystemScript.m_instance.getMostDistantPOI(this.transform.position, this.transform.forward);
		
		if(pointOfInterest != null)
		{
			m_dofControllerGO.transform.position = GlobalUtilityScript.MoveTowardsValue(pointOfInterest.transform.position, m_dofControllerGO.transform.position, Time.deltaTime, m_dofInertia);
		}	
		
		this.camera.fieldOfView = m_currentFOV;
		if(m_subCamera != null)
		{
			// The sub camera copies the fov so that both cameras match every frame.
			m_subCamera.fieldOfView = this.camera.fieldOfView;
		}
	}
}
