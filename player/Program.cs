// The host's part, standing in for the Unity player: reads typed commands, runs frames, prints the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Player
{
	public static void Main(string[] args)
	{
		Scenes.register();
		// Scenes and resources are registered before Host.Start, which loads the first scene. Only
		// "--prefs PATH" given as the first two arguments overrides the default prefs file under
		// the user profile.
		Host.prefsPath = args.Length > 1 && args[0] == "--prefs" ? args[1]
			: Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".chopper", "PlayerPrefs.txt");
		Host.Start();
		string line;
		// The loop ends on end of input or on "quit"; Host.Quit runs in both cases.
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit")
			{
				break;
			}
			Console.Write(command(line));
		}
		Host.Quit();
	}

	// Runs one command; returns what it prints.
	public static string command(string line)
	{
		// Words are split on spaces and tabs with empties dropped, so blank lines and lines
		// starting with "#" print nothing.
		string[] w = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#"))
		{
			return "";
		}
		try
		{
			switch (w[0])
			{
			// The key is down for exactly one frame, and its release is only seen by whichever
			// frame runs next.
			case "key":
				Input.SetKey(key(w[1]), true);
				Host.Frame();
				Input.SetKey(key(w[1]), false);
				return "";
			// Hold and release change input state without running a frame; a later "wait" or "key"
			// advances time.
			case "hold":
				Input.SetKey(key(w[1]), true);
				return "";
			case "release":
				Input.SetKey(key(w[1]), false);
				return "";
			case "axis":
				// The invariant culture makes "0.5" parse the same on every locale.
				Input.SetAxis(w[1], float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture));
				return "";
			// With a screen 600 high, "click 100 50" puts the mouse at (100, 550). The button is
			// down for one frame and up for the next.
			case "click":
				// GUI coordinates (origin top left) to Unity's mouse (origin bottom left).
				Input.SetMouse(new Vector3(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture), Screen.height - float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture), 0));
				Input.SetMouseButton(0, true);
				Host.Frame();
				Input.SetMouseButton(0, false);
				Host.Frame();
				return "";
			case "wait":
				// "wait N" runs N frames; zero or a negative count runs none.
				for (int i = int.Parse(w[1]); i > 0; i--)
				{
					Host.Frame();
				}
				return "";
			case "screen":
				return screen();
			case "load":
				Application.LoadLevel(w[1]);
				Host.Frame();
				return "";
			case "menu":
				// Opens a menu that MainMenuSystem hands out by its accessor (get<NAME>Menu) but no button leads to.
				object menu = typeof(MainMenuSystem).GetMethod("get" + w[1] + "Menu").Invoke(MainMenuSystem.Instance, null);
				typeof(MainMenuSystem).GetField("m_nextMenu", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(MainMenuSystem.Instance, menu);
				Host.Frame();
				return "";
			case "pause":
				// "pause" or "pause on" pauses; only "pause off" resumes.
				Host.Pause(w.Length < 2 || w[1] != "off");
				return "";
			}
			return "unknown command: " + w[0] + "\n";
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is NullReferenceException)
		{
			return "bad command: " + line + " (" + e.Message + ")\n";
		}
	}

	static KeyCode key(string name)
	{
		// The match ignores case, so "space" and "Space" give the same key.
		return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
	}

	// The scene, what the last frame drew, and the active objects with their state.
	public static string screen()
	{
		StringBuilder s = new StringBuilder();
		s.AppendLine("scene " + Host.sceneName + "  timeScale " + Time.timeScale + "  cursor " + (Screen.showCursor ? "shown" : "hidden"));
		s.AppendLine("drawn:");
		foreach (Drawn d in Host.drawn)
		{
			s.AppendLine("  " + d);
		}
		s.AppendLine("objects:");
		foreach (GameObject go in Host.objects)
		{
			// Inactive objects are left out of the listing.
			if (go.activeInHierarchy)
			{
				s.AppendLine("  " + go.name + (go.tag != "Untagged" ? " [" + go.tag + "]" : "") + " " + go.transform.position + " rot " + go.transform.rotation + state(go));
			}
		}
		return s.ToString();
	}

	static string state(GameObject go)
	{
		List<string> parts = new List<string>();
		foreach (Component c in go.GetComponentsInChildren<Component>())
		{
			// GetComponentsInChildren also returns the children's components, so only this
			// object's own are kept.
			if (c.gameObject != go || c is Transform)
			{
				continue;
			}
			// The first matching type wins. In Unity, AudioSource and Camera are also Behaviours,
			// so they are tested before the general Behaviour case.
			if (c is AudioSource)
			{
				parts.Add("audio " + (((AudioSource)c).isPlaying ? "playing" : "stopped") + " volume " + ((AudioSource)c).volume.ToString("0.##"));
			}
			else if (c is ParticleSystem)
			{
				ParticleSystem p = (ParticleSystem)c;
				parts.Add("particles " + (p.isPlaying ? "playing" : "stopped") + (p.enableEmission ? " emitting " + p.emissionRate.ToString("0.#") : " not emitting"));
			}
			else if (c is Renderer)
			{
				parts.Add("colour " + ((Renderer)c).material.color);
			}
			else if (c is Rigidbody)
			{
				parts.Add("velocity " + ((Rigidbody)c).velocity);
			}
			else if (c is Camera)
			{
				parts.Add("camera fov " + ((Camera)c).fieldOfView.ToString("0.#"));
			}
			else if (c is Collider)
			{
				parts.Add((((Collider)c).isTrigger ? "trigger" : "collider") + (((Collider)c).enabled ? "" : " off"));
			}
			else if (c is Behaviour)
			{
				parts.Add(c.GetType().Name + (((Behaviour)c).enabled ? "" : " (disabled)"));
			}
			else
			{
				parts.Add(c.GetType().Name);
			}
		}
		// With no parts the line gets no trailing text at all.
		return parts.Count > 0 ? "  " + string.Join(", ", parts) : "";
	}
}
