// One game per test, started the way the player starts it: its own PlayerPrefs file in a fresh temporary folder,
// the player's scenes registered, the saved progress read at the start; then typed commands, as a user plays.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game : IDisposable
{
	readonly string m_folder;

	// Prefs lines as "key value"; the file is written before the start reads it.
	public Game(params string[] prefs)
	{
		// Each game gets a fresh folder, so no test sees another test's prefs.
		m_folder = Path.Combine(Path.GetTempPath(), "chopper-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(m_folder);
		Host.prefsPath = Path.Combine(m_folder, "PlayerPrefs.txt");
		if (prefs.Length > 0)
		{
			// Every space becomes a tab, the file's separator, so keys and values given this way
			// cannot contain spaces.
			File.WriteAllLines(Host.prefsPath, prefs.Select(p => p.Trim().Replace(' ', '\t')));
		}
		Start();
	}

	// Every level's time and stars as prefs lines, the listed levels left out.
	public static string[] Records(float time, int stars, params int[] without)
	{
		List<string> lines = new List<string> { "saveversion 3" };
		for (int level = 0; level < LevelCount; level++)
		{
			if (!without.Contains(level))
			{
				// Invariant culture keeps the decimal point a dot whatever the machine's locale.
				lines.Add(LevelHandler.getLevelMicroCodeName(level) + "time " + time.ToString(System.Globalization.CultureInfo.InvariantCulture));
				lines.Add(LevelHandler.getLevelMicroCodeName(level) + "star " + stars);
			}
		}
		return lines.ToArray();
	}

	public static int LevelCount
	{
		get
		{
			LevelHandler.poke();
			return LevelHandler.getNumberOfLevels();
		}
	}

	// A start of the player: the game state Unity loses on quit goes, the scenes are registered, scene 0 loads.
	public void Start()
	{
		// Clears the private SuperCore singleton so the start builds a new one. If the field is
		// renamed, GetField gives null and this throws.
		typeof(SuperCore).GetField("m_superCore", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		Scenes.register();
		Host.Start();
	}

	// The player quits and starts again on the same prefs file.
	public void Restart()
	{
		Host.Quit();
		Start();
	}

	// Commands separated by ';'.
	public Game Run(string commands)
	{
		foreach (string command in commands.Split(';'))
		{
			string printed = Player.command(command);
			// A command the player rejects fails the test at once, with its reply.
			Assert.False(printed.StartsWith("bad command") || printed.StartsWith("unknown command"), printed);
		}
		return this;
	}

	// Commands separated by ';', each given a second, as the menus take to change.
	public Game Steps(string commands)
	{
		foreach (string command in commands.Split(';'))
		{
			// 60 frames are treated as one second.
			Run(command + "; wait 60");
		}
		return this;
	}

	// Boots to the title screen's main menu.
	public Game Title()
	{
		return Run("wait 300");
	}

	// From the title: the options menu.
	public Game Options()
	{
		return Title().Steps("click 320 360");
	}

	// The starting level flown: power held up through the gem column, then let go to land back on the lit pad.
	public Game Fly(string level, int climb = 120)
	{
		return Run("load " + level + "; wait 5; key Space; hold Space; wait " + climb + "; release Space; wait " + climb);
	}

	public static string Scene { get { return Host.sceneName; } }

	public static IEnumerable<string> Labels { get { return Host.drawn.Where(d => d.text != null).Select(d => d.text); } }

	public static bool Drew(string texture)
	{
		return Host.drawn.Any(d => d.texture == texture);
	}

	// Asserts that each text is in a label drawn last frame.
	public static void Sees(params string[] texts)
	{
		foreach (string text in texts)
		{
			Assert.True(Labels.Any(l => l.Contains(text)), "'" + text + "' not shown:\n" + Player.screen());
		}
	}

	public static void SeesNot(string text)
	{
		Assert.False(Labels.Any(l => l.Contains(text)), "'" + text + "' shown:\n" + Player.screen());
	}

	// The first active object of that name, or null.
	public static GameObject Obj(string name)
	{
		// Inactive objects are ignored even when they have the name.
		return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	public static T Get<T>(string name) where T : class
	{
		GameObject go = Obj(name);
		Assert.True(go != null, name + " not in the scene:\n" + Player.screen());
		return go.GetComponent<T>();
	}

	public static Vector3 At(string name)
	{
		return Get<Transform>(name).position;
	}

	public static GameMonitorScript Monitor { get { return Get<GameMonitorScript>("GameMonitor"); } }

	public static bool Playing(string name)
	{
		return Get<AudioSource>(name).isPlaying;
	}

	public static float Alpha(string name)
	{
		return Get<Renderer>(name).material.color.a;
	}

	// What the prefs file holds now.
	public Dictionary<string, string> Prefs()
	{
		Dictionary<string, string> values = new Dictionary<string, string>();
		if (File.Exists(Host.prefsPath))
		{
			foreach (string line in File.ReadAllLines(Host.prefsPath))
			{
				string[] kv = line.Split('\t');
				// A line without a tab reads as an empty value.
				values[kv[0]] = kv.Length > 1 ? kv[1] : "";
			}
		}
		return values;
	}

	public string Pref(string key)
	{
		string value;
		return Prefs().TryGetValue(key, out value) ? value : null;
	}

	public static void NoErrors()
	{
		Assert.True(Host.errors.Count == 0, string.Join("\n", Host.errors));
	}

	public void Dispose()
	{
		Host.Quit();
		try
		{
			// A folder still in use is left behind rather than failing the test.
			Directory.Delete(m_folder, true);
		}
		catch (IOException)
		{
		}
	}
}
