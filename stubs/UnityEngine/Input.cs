// Stand-in for Unity's input: keys, mouse and gamepad axes the host sets, and the virtual buttons and
// axes that ProjectSettings/InputManager.txt maps to keys.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode
	{
		None,
		Backspace, Tab, Return, Escape, Space,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		RightShift, LeftShift, RightControl, LeftControl,
		Mouse0, Mouse1, Mouse2
	}

	public static class Input
	{
		static HashSet<KeyCode> s_held = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_down = new HashSet<KeyCode>();
		static bool[] s_mouseHeld = new bool[3];
		static bool[] s_mouseDown = new bool[3];
		static Dictionary<string, float> s_gamepad = new Dictionary<string, float>();
		static Dictionary<string, KeyCode[][]> s_settings;
		static Vector3 s_mousePosition;

		// The input settings file; the host points it at the project's ProjectSettings folder.
		public static string settingsPath = "ProjectSettings/InputManager.txt";

		internal static void reset()
		{
			s_held.Clear();
			s_down.Clear();
			s_mouseHeld = new bool[3];
			s_mouseDown = new bool[3];
			s_gamepad.Clear();
			s_settings = null;
			s_mousePosition = Vector3.zero;
		}

		internal static void endFrame()
		{
			s_down.Clear();
			s_mouseDown = new bool[3];
		}

		// Host: a key goes down or up; a key that goes down counts as pressed for the next frame.
		public static void SetKey(KeyCode key, bool held)
		{
			if (key >= KeyCode.Mouse0)
			{
				SetMouseButton(key - KeyCode.Mouse0, held);
			}
			if (held && !s_held.Contains(key))
			{
				s_down.Add(key);
			}
			if (held)
			{
				s_held.Add(key);
			}
			else
			{
				s_held.Remove(key);
			}
		}

		// Host: a gamepad axis value, read by GetAxis when no key of that axis is held.
		public static void SetAxis(string name, float value) { s_gamepad[name] = value; }

		// Host: the mouse, in Unity's screen coordinates (origin bottom left).
		public static void SetMouse(Vector3 position) { s_mousePosition = position; }

		public static void SetMouseButton(int button, bool held)
		{
			if (held && !s_mouseHeld[button])
			{
				s_mouseDown[button] = true;
			}
			s_mouseHeld[button] = held;
		}

		public static bool GetKey(KeyCode key) { return s_held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
		public static bool GetMouseButton(int button) { return s_mouseHeld[button]; }
		public static bool GetMouseButtonDown(int button) { return s_mouseDown[button]; }
		public static Vector3 mousePosition { get { return s_mousePosition; } }
		public static bool anyKey { get { return s_held.Count > 0 || s_mouseHeld[0] || s_mouseHeld[1] || s_mouseHeld[2]; } }

		public static bool GetButton(string name) { return any(keys(name)[0], s_held); }
		public static bool GetButtonDown(string name) { return any(keys(name)[0], s_down); }

		public static float GetAxis(string name)
		{
			KeyCode[][] k = keys(name);
			float value = (any(k[0], s_held) ? 1 : 0) - (k.Length > 1 && any(k[1], s_held) ? 1 : 0);
			float pad;
			if (value == 0 && s_gamepad.TryGetValue(name, out pad))
			{
				value = pad;
			}
			return value;
		}

		static bool any(KeyCode[] keys, HashSet<KeyCode> set)
		{
			foreach (KeyCode k in keys)
			{
				if (set.Contains(k))
				{
					return true;
				}
			}
			return false;
		}

		// Each line: a name, then its keys; an axis lists its positive keys, '|', then its negative keys.
		static KeyCode[][] keys(string name)
		{
			if (s_settings == null)
			{
				s_settings = new Dictionary<string, KeyCode[][]>();
				foreach (string line in File.ReadAllLines(settingsPath))
				{
					string l = line.Trim();
					if (l.Length == 0 || l.StartsWith("#"))
					{
						continue;
					}
					string[] words = l.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
					List<KeyCode[]> sides = new List<KeyCode[]>();
					List<KeyCode> side = new List<KeyCode>();
					for (int i = 1; i < words.Length; i++)
					{
						if (words[i] == "|")
						{
							sides.Add(side.ToArray());
							side = new List<KeyCode>();
						}
						else
						{
							side.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[i]));
						}
					}
					sides.Add(side.ToArray());
					s_settings[words[0]] = sides.ToArray();
				}
			}
			KeyCode[][] found;
			if (!s_settings.TryGetValue(name, out found))
			{
				throw new ArgumentException("Input Button " + name + " is not setup.");
			}
			return found;
		}
	}
}
