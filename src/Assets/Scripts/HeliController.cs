using UnityEngine;

//Flies the chopper from the SuperHeliController's input and reports
//its collisions and the ground below it
public class HeliController : MonoBehaviour
{
	//Lift at full power, as a multiple of gravity
	public float m_liftFactor = 1.5f;
	//How far the stick leans the chopper (sideways per unit up)
	public float m_tiltFactor = 0.5f;
	//How hard the chopper turns towards the lean, and how it damps the turn
	public float m_tiltStrength = 40.0f;
	public float m_tiltDamping = 12.0f;
	//Height above the chopper of the penalty marker
	public float m_penaltyMarkerOffset = 1.0f;

	//The power in use
	public float m_power;

	//The ground straight below
	public bool m_groundPositionLegal;
	public Vector3 m_groundPosition;
	public float m_altitude;

	public GameObject m_baseAttachGO;
	public DustScript m_dustScript;

	private BulletGeneratorScript m_bulletGenerator;
	private PenaltyMarkerScript m_penaltyMarker;

	private SuperHeliControllerScript m_superHeliController;
	private GameMonitorScript m_gameMonitorScript;
	private FlowGO m_flowGO;

	//Whether the chopper is in play
	private bool m_active;

	void Awake()
	{
		m_active = false;
		m_power = 0.0f;
		m_groundPositionLegal = false;

		//attach point
		for (int i = 0; i < transform.childCount; ++i)
		{
			GameObject go = transform.GetChild(i).gameObject;
			if (go.tag == "AttachPoint")
			{
				m_baseAttachGO = go;
				break;
			}
		}

		DustScript[] dustScripts = GetComponentsInChildren<DustScript>();
		if (dustScripts.Length > 0)
		{
			m_dustScript = dustScripts[0];
		}

		BulletGeneratorScript[] generators = GetComponentsInChildren<BulletGeneratorScript>();
		if (generators.Length > 0)
		{
			m_bulletGenerator = generators[0];
		}

		m_penaltyMarker = new PenaltyMarkerScript();
		m_penaltyMarker.Initialise();
	}

	void Start()
	{
		VehicleManagerScript.m_chopperController = this;
		VehicleManagerScript.m_chopperGO = gameObject;

		//Where the scene has the follow camera, it starts on this chopper
		if (DynamicCameraMover.m_instance)
		{
			DynamicCameraMover.m_instance.setTarget(gameObject);
		}

		m_superHeliController = GameObject.Find("SuperHeliController").GetComponent("SuperHeliControllerScript") as SuperHeliControllerScript;
		m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;
		m_flowGO = GameObject.Find("FlowGO").GetComponent("FlowGO") as FlowGO;
	}

	void FixedUpdate()
	{
		//Probe the ground straight below
		RaycastHit hitInfo;
		if (Physics.Raycast(transform.position, Vector3.down, out hitInfo))
		{
			m_groundPositionLegal = true;
			m_groundPosition = hitInfo.point;
			m_altitude = hitInfo.distance;
		}
		else
		{
			m_groundPositionLegal = false;
		}

		if (m_active)
		{
			m_power = m_superHeliController.getPower();

			//Lift along the chopper's up, against gravity
			rigidbody.AddForce(transform.up * (m_power * m_liftFactor * rigidbody.mass * Physics.gravity.magnitude));

			//Lean towards the stick, on the chopper's own heading
			Vector3 flatForward = transform.forward;
			flatForward.y = 0.0f;
			flatForward.Normalize();
			Vector3 flatRight = Vector3.Cross(Vector3.up, flatForward);

			Vector3 wantedUp = Vector3.up
				+ flatRight * (m_superHeliController.getX() * m_tiltFactor)
				+ flatForward * (m_superHeliController.getY() * m_tiltFactor);
			wantedUp.Normalize();

			Vector3 turn = Vector3.Cross(transform.up, wantedUp) * m_tiltStrength - rigidbody.angularVelocity * m_tiltDamping;
			rigidbody.AddTorque(turn * rigidbody.mass);
		}
		else
		{
			m_power = 0.0f;
		}

		RotorRotate.powered = (m_power > 0.0f);
	}

	void Update()
	{
		if (m_active && m_bulletGenerator && m_superHeliController.m_fireButtonHeld)
		{
			m_bulletGenerator.requestFire(m_bulletGenerator.m_spawnWithGravityEnabled);
		}

		//Chopper sound
		if (m_flowGO.isChopperSFXEnabled())
		{
			if (!audio.isPlaying)
			{
				audio.Play();
			}
		}
		else if (audio.isPlaying)
		{
			audio.Stop();
		}

		m_penaltyMarker.Update();
	}

	void OnGUI()
	{
		if (Event.current.type.Equals(EventType.Repaint) == false)
			return;

		m_penaltyMarker.Draw();
	}

	void OnCollisionEnter(Collision collision)
	{
		if (m_active == false)
			return;

		GameObject other = collision.gameObject;

		if (other.name == "landingpad" && m_gameMonitorScript.isLandingPadEnabled())
		{
			m_gameMonitorScript.notifyLandingPadCollision();
		}
		else if (other.tag == "DeathBlock")
		{
			m_gameMonitorScript.notifyDeathCollision();
		}
		else
		{
			m_gameMonitorScript.notifyBadCollision();
			m_penaltyMarker.Spawn(gameObject, m_penaltyMarkerOffset);
		}
	}

	public void activate()
	{
		m_active = true;
	}

	public void deactivate()
	{
		m_active = false;
	}
}
