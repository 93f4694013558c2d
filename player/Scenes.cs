// The host's part: the scenes in build order, each built with just the objects its scripts find by name or
// tag or hold in fields, in a placeholder layout; the prefabs Resources.Load hands out; blank placeholder art.
// No scene file is read: these few objects in code stand in for the scenes that cannot be had.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	static List<GameObject> s_created = new List<GameObject>();
	static HashSet<GameObject> s_hidden = new HashSet<GameObject>();

	// Registers everything with the stand-in; Host.Start() then loads scene 0.
	public static void register()
	{
		Host.Reset();
		Input.settingsPath = Path.Combine(projectRoot(), "ProjectSettings", "InputManager.txt");
		foreach (int size in new int[] { 20, 30, 40, 60, 80 })
		{
			Host.RegisterResource("Fonts/Asap" + size + "/Asap" + size, new Font("Asap" + size));
		}
		prefabs();
		LevelHandler.poke();
		levelShots();
		scene("BootScene", boot);
		scene("SplashScene", splash);
		// TitleScreen and MenuScene hold the same: the main menu system picks its first menu from SuperCore.
		scene("TitleScreen", mainMenus);
		scene("MenuScene", mainMenus);
		scene("HowToPlayScene", howToPlay);
		scene("CreditsScene", credits);
		scene("GameCompleteScene", gameComplete);
		scene("UnlockScene", unlock);
		for (int i = 0; i < LevelHandler.getNumberOfLevels(); i++)
		{
			int level = i;
			scene(LevelHandler.getLevelSceneName(level), () => levelScene(level));
		}
		scene("PrototypeScene", prototype);
		scene("CarScene", carScene);
		scene("BoatScene", boatScene);
	}

	static string projectRoot()
	{
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
		{
			if (Directory.Exists(Path.Combine(d.FullName, "ProjectSettings")))
			{
				return d.FullName;
			}
		}
		return Directory.GetCurrentDirectory();
	}

	static void scene(string name, Action build)
	{
		Host.RegisterScene(name, () =>
		{
			build();
			done();
		});
	}

	// A new object, inactive until its scene (or prefab) is done, as Unity sets inspector fields before Awake.
	static GameObject obj(string name, Vector3 position, GameObject parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (tag != null)
		{
			go.tag = tag;
		}
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.transform.localPosition = position;
		}
		else
		{
			go.transform.position = position;
		}
		s_created.Add(go);
		return go;
	}

	// An object that the scene holds inactive.
	static GameObject hidden(GameObject go)
	{
		s_hidden.Add(go);
		return go;
	}

	// A solid or trigger box around an object.
	static BoxCollider box(GameObject go, Vector3 size, bool trigger = false)
	{
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.size = size;
		c.isTrigger = trigger;
		return c;
	}

	// Blank placeholder art for every empty inspector field, then the objects wake in the order they were made.
	static void done()
	{
		foreach (GameObject go in s_created)
		{
			foreach (Component c in go.GetComponentsInChildren<Component>(true))
			{
				if (c.gameObject == go)
				{
					placeholders(c);
				}
			}
		}
		GameObject[] created = s_created.ToArray();
		s_created.Clear();
		// Children first, so a script waking on a root finds its active children.
		foreach (bool roots in new bool[] { false, true })
		{
			foreach (GameObject go in created)
			{
				if (!s_hidden.Contains(go) && (go.transform.parent == null) == roots)
				{
					go.SetActive(true);
				}
			}
		}
		s_hidden.Clear();
	}

	static void placeholders(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (f.GetValue(c) != null)
			{
				continue;
			}
			if (f.FieldType == typeof(RenderTexture))
			{
				f.SetValue(c, new RenderTexture(256, 256));
			}
			else if (f.FieldType == typeof(Texture))
			{
				f.SetValue(c, new Texture(f.Name, 128, 64));
			}
			else if (f.FieldType == typeof(Material))
			{
				f.SetValue(c, new Material(f.Name));
			}
			else if (f.FieldType == typeof(AnimationCurve))
			{
				f.SetValue(c, AnimationCurve.Linear(0, 0, 1, 1));
			}
		}
	}
}
