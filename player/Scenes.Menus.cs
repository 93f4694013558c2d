// The host's part: the boot, splash and menu scenes, each with just the objects its scripts find by name or tag
// or hold in fields, in a placeholder layout.
using UnityEngine;

public static partial class Scenes
{
	// Scene 0: the core that sets the screen up and reads the saved progress, then loads the splash.
	static void boot()
	{
		GameObject core = obj("SuperCore", Vector3.zero);
		core.AddComponent<SuperCoreScript>();
		core.AddComponent<GlobalUtilityScript>();
		obj("MenuCore", Vector3.zero).AddComponent<MenuCoreScript>();
	}

	// The logo fades in and out with its sound, then the title.
	static void splash()
	{
		GameObject logo = obj("LogoDrop", Vector3.zero);
		logo.AddComponent<AudioSource>();
		LogoDropControlScript drop = logo.AddComponent<LogoDropControlScript>();
		drop.m_fadeInTime = 1.0f;
		drop.m_activeTime = 2.0f;
		drop.m_fadeOutTime = 1.0f;
		drop.m_audioTime = 0.5f;
	}

	static void credits()
	{
		menuScene<CreditsMusicScript>();
		obj("CreditsMenuSystem", Vector3.zero).AddComponent<CreditsMenuSystem>();
	}

	static void gameComplete()
	{
		menuScene<GameCompleteMusicScript>();
		obj("GameCompleteMenuSystem", Vector3.zero).AddComponent<GameCompleteMenuSystem>();
	}

	// The unlocked chopper appears on the spawn; the title music player is there to be hushed.
	static void unlock()
	{
		menuScene<TitleMusicScript>();
		menuCamera();
		chopperStage<ChopperUnlockMovementScript>().AddComponent<UnlockHeliSpawnerScript>();
		obj("UnlockMenuSystem", Vector3.zero).AddComponent<UnlockMenuSystem>();
	}

	// The menus over the turning logo and its chopper; chopper select shows its choice on the spawn.
	static void mainMenus()
	{
		menuScene<TitleMusicScript>();
		menuCamera();
		chopperStage<ChopperSelectMovementScript>();

		GameObject logo = obj("Logo", new Vector3(0, 4, 6));
		LogoTilter tilter = logo.AddComponent<LogoTilter>();
		tilter.m_3dTitles = obj("Titles3D", Vector3.zero, logo);
		tilter.m_3dTitles.AddComponent<Renderer>();
		tilter.m_3dTitles.AddComponent<MaterialOrderAdjust>().m_adjustAmount = 1;
		tilter.m_2dTitles = obj("Titles2D", Vector3.zero, logo);
		GameObject cap = obj("CapLogo", Vector3.zero, tilter.m_2dTitles);
		cap.AddComponent<Renderer>();
		cap.AddComponent<RenderOrderForCapLogoScript>();

		// Added before the chopper, so that it turns HeliController off before that Start looks for a level.
		LogoHelicopterManagerScript manager = obj("LogoHelicopterManager", Vector3.zero).AddComponent<LogoHelicopterManagerScript>();
		manager.m_heli = (GameObject)Object.Instantiate(Resources.Load("HeliProPrefab"));
		manager.m_heli.transform.parent = logo.transform;
		manager.m_heli.transform.localPosition = new Vector3(3, 0, 0);

		obj("MainMenuSystem", Vector3.zero).AddComponent<MainMenuSystem>();
	}

	// What every menu scene holds: the cursor and time keeper, and its music player.
	static void menuScene<TMusic>() where TMusic : MonoBehaviour
	{
		obj("MenuCore", Vector3.zero).AddComponent<MenuCoreScript>();
		musicPlayer<TMusic>(typeof(TMusic).Name.Replace("Script", ""));
	}

	// A music player, found by its tag, playing from the start.
	static GameObject musicPlayer<TMusic>(string name) where TMusic : MonoBehaviour
	{
		GameObject music = obj(name, Vector3.zero, tag: "MusicPlayer");
		AudioSource track = music.AddComponent<AudioSource>();
		track.loop = true;
		track.playOnAwake = true;
		music.AddComponent<TMusic>();
		return music;
	}

	static void menuCamera()
	{
		GameObject camera = obj("Main Camera", new Vector3(0, 2, -8), tag: "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<CopyToScreenRT>();
	}

	// The object that moves the shown chopper, the spawn it appears on, and the bullet system that the attack
	// chopper's gun joins as it wakes.
	static GameObject chopperStage<TMovement>() where TMovement : MonoBehaviour
	{
		obj("ChopperMovementObject", Vector3.zero).AddComponent<TMovement>();
		obj("BulletSystem", Vector3.zero).AddComponent<BulletSystemScript>();
		return obj("ChopperSpawn", new Vector3(0, 1, 0), tag: "Spawn");
	}

	// The level shots the level select loads, blank placeholders.
	static void levelShots()
	{
		for (int i = 0; i < LevelHandler.getNumberOfLevels(); i++)
		{
			string shot = LevelHandler.getLevelShotName(i);
			Host.RegisterResource("LevelShots/" + shot, new Texture(shot, 256, 144));
		}
	}
}
