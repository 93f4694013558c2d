// The host's part: the prefabs that Resources.Load hands out: the six choppers (HeliSpawnerScript, the chopper
// select, the unlocks and the title logo load them by name) and the attack chopper's pooled bullet.
using UnityEngine;

public static partial class Scenes
{
	static void prefabs()
	{
		chopper("HeliBeginnerPrefab", 1, false);
		chopper("HeliChinookBeginnerPrefab", 2, false);
		chopper("HeliProPrefab", 1, false);
		chopper("HeliUfoPrefab", 1, false);
		chopper("HeliAttackPrefab", 1, true);
		chopper("HeliSuperProPrefab", 1, false);

		// BulletSystemScript's pool: a small box flying from the muzzle, kept off the gems.
		GameObject bullet = prefab("PlayerBulletObject", "NotGemCollider");
		bullet.AddComponent<Rigidbody>().useGravity = false;
		box(bullet, new Vector3(0.3f, 0.3f, 0.3f));
		bullet.AddComponent<Renderer>();
		bullet.AddComponent<BulletScript>();
		register(bullet);
	}

	// A chopper: its body (HeliController finds its attach point, dust and gun among the children), rotors
	// that spin faster when powered, a canopy, and a shadow that fades with height.
	static void chopper(string name, int rotors, bool gun)
	{
		GameObject heli = prefab(name, "Chopper");
		body(heli, 1, 1);
		box(heli, new Vector3(1.6f, 0.8f, 2.4f));
		heli.AddComponent<Renderer>().material = new Material("Body");
		heli.AddComponent<AudioSource>().loop = true;

		obj("AttachPoint", new Vector3(0, -0.8f, 0), heli, "AttachPoint");
		for (int i = 0; i < rotors; i++)
		{
			GameObject rotor = obj("Rotor", new Vector3(0, 0.6f, rotors == 1 ? 0 : (i == 0 ? 1.0f : -1.0f)), heli);
			rotor.AddComponent<Renderer>().material = new Material("RotorMaterial");
			RotorRotate spin = rotor.AddComponent<RotorRotate>();
			spin.rotorspeed = 360;
			spin.rotorspeedpowerfactor = 3;
		}
		obj("Canopy", new Vector3(0, 0.2f, 0.8f), heli).AddComponent<Renderer>().material = new Material("Canopy");
		obj("Dust", new Vector3(0, -0.4f, 0), heli).AddComponent<DustScript>();

		GameObject shadow = obj("Shadow", new Vector3(0, -0.4f, 0), heli);
		shadow.AddComponent<Renderer>().material = new Material("Shadow");
		ShadowScaleAlphaWithHeight fade = shadow.AddComponent<ShadowScaleAlphaWithHeight>();
		fade.targetGO = heli;
		fade.m_minimumY = 0.5f;
		fade.m_maximumY = 10;
		fade.m_minimumAlpha = 0.1f;
		fade.m_maximumAlpha = 0.8f;

		if (gun)
		{
			// The muzzle is clear of the body, so a bullet does not hit its own chopper, and above the spent bullets.
			GameObject mount = obj("Gun", new Vector3(0, 0.3f, 1.2f), heli);
			BulletGeneratorScript generator = mount.AddComponent<BulletGeneratorScript>();
			generator.m_spawnGO = obj("Muzzle", new Vector3(0, 0, 0.8f), mount);
			generator.m_maximumNumberOfConcurrentBullets = 5;
			generator.m_bulletSpawnSpeed = 20;
			generator.m_fireCooldownTime = 0.25f;
		}
		heli.AddComponent<HeliController>();
		register(heli);
	}

	// A prefab root, built like a scene object and given placeholder art before it is registered.
	static GameObject prefab(string name, string tag)
	{
		GameObject go = Host.Prefab(name);
		go.tag = tag;
		s_created.Add(go);
		return go;
	}

	static void register(GameObject go)
	{
		done();
		Host.RegisterResource(go.name, go);
	}
}
