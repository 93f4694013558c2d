// The host's part: the level scenes, one placeholder layout for all. The chopper starts on the landing pad; the
// level's gems hang in a column above it, so holding the power key collects them and letting go lands back on the
// lit pad. A wall stands to the right (a bad collision), a death block to the left, the bounds around.
// One level also holds the level props.
using UnityEngine;

public static partial class Scenes
{
	// The level that holds the props, beside the usual layout.
	const int PropsLevel = 1;

	static void levelScene(int level)
	{
		flightKit(new Vector3(0, 0.6f, 0));

		GameObject pad = obj("landingpad", new Vector3(0, 0.1f, 0));
		box(pad, new Vector3(4, 0.2f, 4));
		pad.AddComponent<Renderer>();
		box(obj("Wall", new Vector3(5, 2, 0)), new Vector3(1, 4, 6));
		box(obj("DeathBlock", new Vector3(-5, 2, 0), tag: "DeathBlock"), new Vector3(1, 4, 6));
		// Leaving the outer box is out of bounds; leaving the inner one shows the warning.
		GameObject outer = obj("Bounds", new Vector3(0, 12, 0));
		box(outer, new Vector3(40, 30, 40), true);
		outer.AddComponent<OutOfBoundsScript>();
		GameObject inner = obj("BoundsWarning", new Vector3(0, 10, 0));
		box(inner, new Vector3(30, 24, 30), true);
		inner.AddComponent<OutOfBoundsWarningScript>();
		gems(LevelHandler.getGemCount());

		// Play mode shows the game camera following the chopper; preview mode circles the preview locations.
		GameObject camera = obj("Main Camera", new Vector3(5, 4, -5), tag: "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraMover>();
		obj("PreviewCamera", new Vector3(0, 30, -50), tag: "PreviewCamera").AddComponent<Camera>();
		obj("GameSky", Vector3.zero, tag: "GameSky");
		obj("PreviewSky", Vector3.zero, tag: "PreviewSky");
		previewLocation(new Vector3(0, 0, 0), 0);
		previewLocation(new Vector3(0, 8, 0), 1);
		obj("PreviewCameraHandler", Vector3.zero).AddComponent<PreviewCameraHandler>();

		if (level == PropsLevel)
		{
			levelProps();
		}
	}

	// HowToPlayScene: the chosen level, in play mode as practice; FlowGO's exit returns to MenuScene.
	static void howToPlay()
	{
		SuperCore.instance().requestPlayMode();
		levelScene(SuperCore.instance().getChosenLevel());
	}

	// What every flying scene holds, in the order the scripts find each other: the monitor and the sounds, the
	// controls, the spawned chopper, the flow, the bounds warning, the dust, the timer, music and menus.
	static void flightKit(Vector3 spawnAt)
	{
		obj("GameMonitor", Vector3.zero).AddComponent<GameMonitorScript>();
		box(obj("Ground", new Vector3(0, -0.5f, 0)), new Vector3(200, 1, 200));
		foreach (string name in new string[] { "PickupSFXer", "LastPickupSFXer", "OOBSFXer", "LevelCompleteSFXer", "LevelCompleteNewHighscoreSFXer" })
		{
			GameObject sfx = obj(name, Vector3.zero);
			sfx.AddComponent<AudioSource>();
			sfx.AddComponent<PlayAudio>();
		}
		obj("SuperHeliController", Vector3.zero).AddComponent<SuperHeliControllerScript>();
		obj("TargetSystem", Vector3.zero).AddComponent<TargetSystemScript>();

		// The spawner starts first: the flow, the bounds and the cameras ask it for the chopper, and the bullet
		// system counts the chopper's gun before it fills its pool.
		obj("Spawn", spawnAt, tag: "Spawn").AddComponent<HeliSpawnerScript>();
		obj("BulletSystem", Vector3.zero).AddComponent<BulletSystemScript>();
		obj("FlowGO", Vector3.zero).AddComponent<FlowGO>();

		obj("OOBWarning", Vector3.zero, tag: "OOBWarning").AddComponent<OOBWarning>();

		// The dust plays from the start; the kick-up script sets its rate under the chopper.
		GameObject kickup = obj("Kickup", Vector3.zero);
		kickup.AddComponent<ParticleSystem>().playOnAwake = true;
		kickup.AddComponent<GroundKickupScript>();

		obj("Timer", Vector3.zero).AddComponent<TimerScript>();
		musicPlayer<LevelMusicManagerScript>("LevelMusic");
		obj("StarParticleSystem", Vector3.zero, tag: "StarParticleSystem").AddComponent<ParticleSystem>();

		GameObject results = obj("ResultsMenuSystem", Vector3.zero);
		ResultsMenuSystem resultsMenus = results.AddComponent<ResultsMenuSystem>();
		resultsMenus.g_awardStingGO = obj("AwardSting", Vector3.zero, results);
		resultsMenus.g_awardStingGO.AddComponent<AudioSource>();
		obj("PauseMenuSystem", Vector3.zero).AddComponent<PauseMenuSystem>();
	}

	// The gems in a column above the pad, and the sparks that a pickup sets off.
	static void gems(int count)
	{
		for (int i = 0; i < count; i++)
		{
			GameObject gem = obj("Gem" + i, new Vector3(0, 3 + 2 * i, 0));
			box(gem, new Vector3(2, 1.5f, 2), true);
			gem.AddComponent<PickupScript>();
			obj("pickup", Vector3.zero, gem).AddComponent<Renderer>();
		}
		GameObject sparks = obj("GemSparks", Vector3.zero);
		for (int i = 0; i < 3; i++)
		{
			obj("Spark" + i, Vector3.zero, sparks).AddComponent<ParticleSystem>();
		}
		sparks.AddComponent<GemPickupScript>();
	}

	// The level props, around the usual layout: a bird over the pad and a switch before the wall, where the chopper
	// meets them; the rest moving on their own while the level plays.
	static void levelProps()
	{
		GameObject bird = obj("Bird", new Vector3(0, 1.8f, 0));
		box(bird, new Vector3(1, 0.6f, 1), true);
		BirdScript birdScript = bird.AddComponent<BirdScript>();
		birdScript.m_renderGO = obj("BirdBody", Vector3.zero, bird);
		birdScript.m_renderGO.AddComponent<Renderer>();
		birdScript.m_particles = obj("Feathers", Vector3.zero, bird).AddComponent<ParticleSystem>();

		// Flippers: one on a timer, one thrown by the switch, one by the switch's repeat after a delay.
		flipper("FlipperTimed", new Vector3(-8, 2, 8), false);
		GameObject switched = flipper("FlipperSwitched", new Vector3(8, 2, 8), true);
		GameObject delay = obj("SwitchRepeatDelay", Vector3.zero);
		delay.AddComponent<SwitchRepeatDelayScript>().m_target = flipper("FlipperDelayed", new Vector3(12, 2, 8), true);
		GameObject switchBase = obj("SwitchBase", new Vector3(3.8f, 2.5f, 0));
		GameObject switchGO = obj("Switch", new Vector3(0, 0.5f, 0), switchBase);
		// Turned so that its forward, along which it dips, is the base's up.
		switchGO.transform.localRotation = Quaternion.AngleAxis(-90, Vector3.right);
		box(switchGO, Vector3.one);
		switchGO.AddComponent<AudioSource>();
		switchGO.AddComponent<SwitchScript>().m_targets = new GameObject[] { switched, delay };

		GameObject hub = obj("ExpanderHub", new Vector3(-8, 1, -8));
		ExpanderScript expander = obj("Expander", new Vector3(2, 0, 0), hub).AddComponent<ExpanderScript>();
		expander.m_frequency = 0.5f;
		// Out and back over one unit, again and again.
		expander.m_movementCurve = new AnimationCurve(new float[] { 0, 0.5f, 1 }, new float[] { 0, 1, 0 });
		expander.m_movementCurve.postWrapMode = WrapMode.Loop;

		GameObject bobbing = obj("BobbingPlatform", new Vector3(8, 1, -8));
		box(bobbing, new Vector3(3, 0.3f, 3));
		BobbingPlatformScript bob = bobbing.AddComponent<BobbingPlatformScript>();
		bob.m_amplitude = 0.5f;
		bob.m_frequencyIsh = 0.5f;
		GameObject circling = obj("CirclingPlatform", new Vector3(-10, 1, 0));
		box(circling, new Vector3(2, 0.3f, 2));
		CirclingPlatformScript circle = circling.AddComponent<CirclingPlatformScript>();
		circle.m_pivotGO = obj("CirclingPivot", new Vector3(-12, 1, 0));
		circle.m_radius = 2;
		circle.m_timeForOneRevolution = 8;
		obj("Follower", Vector3.zero).AddComponent<CopyPositionScript>().source = bobbing;
		obj("Twin", Vector3.zero).AddComponent<CopyTransformScript>().m_targetGO = circling;

		// Rocks about its own right axis, both ways.
		RockInPlay rocker = obj("Rocker", new Vector3(-4, 1, 10)).AddComponent<RockInPlay>();
		rocker.speed = 2;
		rocker.m_maximumDeflection = 20;
		rocker.m_localAxes = true;
		rocker.m_aroundUp = false;
		rocker.m_aroundRight = true;
		obj("Spinner", new Vector3(0, 1, 10)).AddComponent<RotateInPlay>().speed = 45;
		obj("Windmill", new Vector3(4, 3, 10)).AddComponent<SimpleRotate>().speed = 90;

		// The firework gathers its trail and burst particles when it wakes.
		GameObject firework = obj("Firework", new Vector3(0, 5, 12));
		obj("Trail", Vector3.zero, firework).AddComponent<ParticleSystem>();
		obj("Burst", Vector3.zero, firework).AddComponent<ParticleSystem>();
		firework.AddComponent<FireworkScript>().m_firstDelayZero = true;
		GameObject sparkers = obj("Sparkers", new Vector3(0, 0, 12));
		obj("Sparker0", Vector3.zero, sparkers).AddComponent<ParticleSystem>();
		obj("Sparker1", Vector3.zero, sparkers).AddComponent<ParticleSystem>();
		sparkers.AddComponent<SparkerScript>().m_sparkDuration = 0.5f;

		// A screen grab freezes the level once it has settled, well after a usual flight.
		obj("ScreenGrab", Vector3.zero).AddComponent<ScreenGrabPauser>().m_pauseTime = 60;
		obj("CheapResetter", Vector3.zero).AddComponent<CheapResetter>();
		GameObject button = obj("StandaloneButton", Vector3.zero);
		button.AddComponent<AudioSource>();
		button.AddComponent<ButtonScript>();
	}

	static GameObject flipper(string name, Vector3 position, bool switched)
	{
		GameObject go = obj(name, position);
		box(go, new Vector3(4, 0.3f, 2));
		go.AddComponent<FlipperScript>().m_switched = switched;
		return go;
	}

	static void previewLocation(Vector3 target, int order)
	{
		PreviewCameraLocationData location = obj("PreviewCameraLocation" + order, target, tag: "PreviewCameraLocation").AddComponent<PreviewCameraLocationData>();
		location.m_order = order;
		location.m_radius = 20;
		location.m_height = 10;
	}
}
