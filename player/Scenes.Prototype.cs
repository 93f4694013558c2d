// The host's part: PrototypeScene, for the scripts that no game scene carries. The chosen chopper flies as in a
// level, with the powerup hook under it and cargo beside it; S or the helipad swaps it for the truck; a target
// stands before the chopper for the attack chopper's bullets; plants, dust and shadows react to the chopper. The
// camera follows the active vehicle. CarScene and BoatScene hold the car and the boat, each alone with its keys.
using UnityEngine;

public static partial class Scenes
{
	static void prototype()
	{
		// Open ground, without bounds, for the vehicles to roam.
		flightKit(new Vector3(0, 0.4f, 0));

		followCamera();
		obj("Billboard", new Vector3(-2, 2, 4)).AddComponent<FaceCameraScript>();

		// The powerup hook follows the chopper's attach point; the cargo's handle snaps onto the hook.
		GameObject powerup = obj("PowerupHook", Vector3.zero);
		powerup.AddComponent<PowerupHookAttachScript>();
		powerup.AddComponent<PowerupHookScript>();
		GameObject hook = obj("Hook", new Vector3(0, -0.3f, 0), powerup, "NotGemCollider");
		hook.AddComponent<Rigidbody>().isKinematic = true;
		box(hook, new Vector3(0.4f, 0.4f, 0.4f), true);
		HookScript hookScript = hook.AddComponent<HookScript>();
		hookScript.m_attachGO = obj("HookAttach", new Vector3(0, -0.2f, 0), hook);
		hookScript.m_heliController = created("SuperHeliController").GetComponent<SuperHeliControllerScript>();
		GameObject cargo = obj("Cargo", new Vector3(2, 0.5f, 0));
		body(cargo, 1, 0.5f);
		box(cargo, Vector3.one);
		cargo.AddComponent<Renderer>();
		GameObject handle = obj("CargoHandle", new Vector3(0, 1, 0), cargo);
		box(handle, new Vector3(2, 2, 2), true);
		handle.AddComponent<HookableScript>().m_hookableGO = cargo;

		// The vehicle manager hides the chopper's hook, altimeter and dust with it.
		VehicleManagerScript vehicles = obj("VehicleManager", Vector3.zero).AddComponent<VehicleManagerScript>();
		vehicles.m_powerupGO = powerup;
		vehicles.m_altimeterGO = obj("Altimeter", Vector3.zero);
		vehicles.m_kickupGO = created("Kickup");
		truck(new Vector3(-6, 0.5f, 10));
		GameObject pad = obj("Helipad", new Vector3(-6, 0.05f, 0));
		box(pad, new Vector3(4, 0.1f, 4));
		box(pad, new Vector3(4, 3, 4), true);
		HelipadScript helipad = pad.AddComponent<HelipadScript>();
		helipad.m_truckSpawnGO = obj("TruckSpawn", new Vector3(-6, 1, 5));
		helipad.m_chopperSpawnGO = obj("ChopperSpawn", new Vector3(-6, 1, -5));

		// The attack chopper's bullets take health off the target before it until it dies and goes.
		GameObject target = obj("Target", new Vector3(0, 1, 8));
		box(target, new Vector3(2, 2, 1));
		target.AddComponent<DamageScript>();

		// Ground effects: plants around the spawn bend under a low chopper; a painted shadow keeps its alpha.
		foreach (Vector3 at in new Vector3[] { new Vector3(1.5f, 0, -1.5f), new Vector3(-1.5f, 0, -1.5f), new Vector3(0, 0, -2.5f) })
		{
			obj("Plant", at).AddComponent<PlantPrototypeScript>();
		}
		GameObject shadow = obj("PaintedShadow", new Vector3(-15, 0.01f, -10));
		shadow.AddComponent<Renderer>();
		shadow.AddComponent<SetShadowAlpha>().m_alpha = 0.5f;
	}

	// The main camera that follows the vehicle which sets itself as its target.
	static void followCamera()
	{
		obj("PointsOfInterest", Vector3.zero).AddComponent<PointOfInterestSystemScript>();
		GameObject camera = obj("Main Camera", new Vector3(4, 3, -4), tag: "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraManager>();
		DynamicCameraMover mover = camera.AddComponent<DynamicCameraMover>();
		mover.m_cameraTargetGO = obj("CameraTarget", Vector3.zero);
		mover.m_dofControllerGO = obj("DofController", Vector3.zero);
	}

	// CarScene: the car on open ground, the camera following it.
	static void carScene()
	{
		box(obj("Ground", new Vector3(0, -0.5f, 0)), new Vector3(200, 1, 200));
		followCamera();
		car(new Vector3(0, 0.3f, 0));
	}

	// BoatScene: the boat and its buoys on the water, a camera over them.
	static void boatScene()
	{
		GameObject camera = obj("Main Camera", new Vector3(0, 6, -10), tag: "MainCamera");
		camera.AddComponent<Camera>();
		camera.transform.LookAt(Vector3.zero);
		boat(Vector3.zero);
	}

	// The truck: hidden by its own script until the vehicle manager swaps it in. A wheel collider at each corner
	// of the chassis rides on a kinematic body of its own and drives the chassis; the wheel models follow them.
	static void truck(Vector3 position)
	{
		GameObject truck = obj("Truck", position);
		GameObject chassis = obj("Chassis", Vector3.zero, truck, "Truck");
		body(chassis, 10, 0.2f);
		box(chassis, new Vector3(1.6f, 1, 3));
		VanControlScript van = truck.AddComponent<VanControlScript>();
		van.chassisGO = chassis;
		van.frontLeftWheel = truckWheel(chassis, "FL", new Vector3(-0.8f, -0.2f, 1.2f));
		van.frontRightWheel = truckWheel(chassis, "FR", new Vector3(0.8f, -0.2f, 1.2f));
		van.rearLeftWheel = truckWheel(chassis, "RL", new Vector3(-0.8f, -0.2f, -1.2f));
		van.rearRightWheel = truckWheel(chassis, "RR", new Vector3(0.8f, -0.2f, -1.2f));
		van.frontLeftWheelGO = obj("WheelFL", new Vector3(-0.8f, -0.5f, 1.2f), truck);
		van.frontRightWheelGO = obj("WheelFR", new Vector3(0.8f, -0.5f, 1.2f), truck);
		van.rearLeftWheelGO = obj("WheelRL", new Vector3(-0.8f, -0.5f, -1.2f), truck);
		van.rearRightWheelGO = obj("WheelRR", new Vector3(0.8f, -0.5f, -1.2f), truck);
		van.m_brakelightLeft = obj("BrakelightL", new Vector3(-0.6f, 0, -1.5f), chassis);
		van.m_brakelightRight = obj("BrakelightR", new Vector3(0.6f, 0, -1.5f), chassis);
		van.acceleration = 30;
		van.steerAngleAtZero = 30;
		van.steerAngleAtMaxSpeed = 10;
		van.brakeStrength = 40;
		van.handbrakeStrength = 60;
	}

	static Rigidbody body(GameObject go, float mass, float drag)
	{
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.mass = mass;
		body.drag = drag;
		return body;
	}

	static WheelCollider truckWheel(GameObject chassis, string name, Vector3 corner)
	{
		GameObject go = obj("WheelCollider" + name, corner, chassis);
		go.AddComponent<Rigidbody>().isKinematic = true;
		return wheel(go, 0.5f);
	}

	static WheelCollider wheel(GameObject go, float radius)
	{
		WheelCollider wheel = go.AddComponent<WheelCollider>();
		wheel.radius = radius;
		wheel.suspensionDistance = 0.2f;
		return wheel;
	}

	// The car: a wheel collider at each corner drives it from CarControlScript's keys; the wheel models follow.
	static void car(Vector3 position)
	{
		GameObject car = obj("Car", position);
		body(car, 100, 0.5f);
		box(car, new Vector3(1.6f, 0.6f, 3));
		CarControlScript controls = car.AddComponent<CarControlScript>();
		controls.m_bodyGO = car;
		GameObject decoy = obj("BodyDecoy", Vector3.zero, car);
		string[] names = { "FL", "FR", "RL", "RR" };
		for (int i = 0; i < 4; i++)
		{
			Vector3 corner = new Vector3(i % 2 == 0 ? -0.8f : 0.8f, 0, i < 2 ? 1.2f : -1.2f);
			GameObject wheelGO = obj("Wheel" + names[i], corner, car);
			wheel(wheelGO, 0.4f);
			WheelControlScript control = wheelGO.AddComponent<WheelControlScript>();
			control.m_controls = controls;
			control.m_power = 50;
			control.m_steer = i < 2 ? 30 : 0;
			// The smoke plays from the start; the wheel turns its emission on and off.
			control.m_smokeParticles = obj("Smoke" + names[i], Vector3.zero, wheelGO).AddComponent<ParticleSystem>();
			control.m_smokeParticles.playOnAwake = true;
			WheelRenderScript model = obj("WheelModel" + names[i], corner, car).AddComponent<WheelRenderScript>();
			model.g_colliderGO = wheelGO;
			model.g_bodyGO = decoy;
			model.m_controls = controls;
			model.m_visualSteer = i < 2 ? 30 : 0;
		}
	}

	// The boat floats on the water level and steers from the arrow or WASD keys; the buoys bob at their anchors.
	static void boat(Vector3 position)
	{
		obj("BoatController", Vector3.zero).AddComponent<PlayerBoatControllerScript>();
		GameObject boat = obj("Boat", position);
		body(boat, 1, 1).angularDrag = 1;
		boat.AddComponent<Renderer>();
		boat.AddComponent<PlayerBoatScript>().m_waterLevel = position.y;
		foreach (float x in new float[] { -3, 3 })
		{
			GameObject buoy = obj("Buoy", position + new Vector3(x, 0, 3));
			body(buoy, 1, 1);
			buoy.AddComponent<BuoyScript>();
		}
	}

	// An object this scene has made, by name, for the fields that point at the kit's objects.
	static GameObject created(string name)
	{
		return s_created.Find(go => go.name == name);
	}
}
