// Stand-in for the Unity player loop: the host registers scenes, prefabs and input, and runs frames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> s_objects = new List<GameObject>();
		internal static List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		internal static List<Object> s_toDestroy = new List<Object>();
		static List<KeyValuePair<string, Action>> s_scenes = new List<KeyValuePair<string, Action>>();
		internal static Dictionary<string, Object> s_resources = new Dictionary<string, Object>();
		static Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
		internal static int s_requestedLevel = -1;
		internal static int s_loadedLevel = -1;
		static float s_fixedAccumulator;

		// What the last frame drew, in GUI coordinates.
		public static List<Drawn> drawn = new List<Drawn>();
		// Errors the scripts raised or logged; the scripts go on, as in Unity.
		public static List<string> errors = new List<string>();
		// Where PlayerPrefs.Save() writes and the next start reads.
		public static string prefsPath = "PlayerPrefs.txt";

		// Forgets every scene, prefab, object and setting; the host then registers its own.
		public static void Reset()
		{
			// Everything still in the scene goes, with its OnDestroy, as when the player quits.
			foreach (GameObject go in s_objects.ToArray())
			{
				if (go.alive && go.transform.m_parent == null)
				{
					destroyTree(go);
				}
			}
			s_objects.Clear();
			s_behaviours.Clear();
			s_toDestroy.Clear();
			s_scenes.Clear();
			s_resources.Clear();
			drawn.Clear();
			errors.Clear();
			s_requestedLevel = -1;
			s_loadedLevel = -1;
			s_fixedAccumulator = 0;
			Time.reset();
			Input.reset();
			Screen.reset();
			GUI.reset();
			Physics.reset();
			Camera.reset();
			RenderTexture.active = null;
			Random.reset(1);
			Application.platform = RuntimePlatform.WindowsPlayer;
		}

		// Scenes in build order, each with the code that builds its objects.
		public static void RegisterScene(string name, Action build)
		{
			s_scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		internal static int sceneIndex(string name)
		{
			return s_scenes.FindIndex(s => s.Key == name);
		}

		public static string sceneName { get { return s_loadedLevel >= 0 ? s_scenes[s_loadedLevel].Key : ""; } }

		// What Resources.Load hands out under that path: a texture, a font, or a prefab made with Prefab().
		public static void RegisterResource(string path, Object asset)
		{
			s_resources[path] = asset;
		}

		// A new object outside the scene, to be built up and registered as a prefab.
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.m_asset = true;
			s_objects.Remove(go);
			return go;
		}

		// Reads the saved PlayerPrefs and loads scene 0.
		public static void Start()
		{
			PlayerPrefs.load();
			s_requestedLevel = 0;
			loadRequested();
		}

		public static IEnumerable<GameObject> objects { get { return live(); } }

		internal static List<GameObject> live()
		{
			return s_objects.FindAll(o => o.inScene);
		}

		// One frame of 1/60 s of real time.
		public static void Frame()
		{
			float frame = 1.0f / 60.0f;
			Time.s_realtime += frame;
			Time.s_deltaTime = frame * Time.timeScale;
			s_fixedAccumulator += Time.s_deltaTime;

			starts();
			while (s_fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
			{
				s_fixedAccumulator -= Time.fixedDeltaTime;
				Time.s_inFixed = true;
				broadcast("FixedUpdate", null);
				Physics.step(Time.fixedDeltaTime);
				Time.s_inFixed = false;
			}
			starts();
			broadcast("Update", null);
			broadcast("LateUpdate", null);
			Camera.render();

			drawn.Clear();
			GUI.reset();
			Event.current.type = EventType.Repaint;
			broadcast("OnGUI", null);

			Input.endFrame();
			destroyPending();
			loadRequested();
		}

		// The application losing or regaining focus.
		public static void Pause(bool paused)
		{
			broadcast("OnApplicationPause", new object[] { paused });
		}

		public static void Quit()
		{
			broadcast("OnApplicationQuit", null);
		}

		static void starts()
		{
			foreach (MonoBehaviour b in s_behaviours.ToArray())
			{
				if (!b.m_started && b.m_awoken && b.enabled && b.alive && b.gameObject.inScene && b.gameObject.activeInHierarchy && !dying(b))
				{
					b.m_started = true;
					send(b, "Start", null);
				}
			}
		}

		// A script whose object is to go at the end of the frame does not start, as in Unity.
		static bool dying(MonoBehaviour b)
		{
			for (Transform t = b.transform; t != null; t = t.parent)
			{
				if (t.gameObject.m_dying)
				{
					return true;
				}
			}
			return b.m_dying;
		}

		// Sends a message to every enabled script on an active object, in the order they were added.
		internal static void broadcast(string method, object[] args)
		{
			foreach (MonoBehaviour b in s_behaviours.ToArray())
			{
				if (b.m_started && b.enabled && b.alive && b.gameObject.inScene && b.gameObject.activeInHierarchy)
				{
					send(b, method, args);
				}
			}
		}

		internal static void sendTo(GameObject go, string method, object[] args)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.enabled && b.alive && b.m_awoken && go.activeInHierarchy)
				{
					send(b, method, args);
				}
			}
		}

		// Calls a script's method by name, private ones too; true when it has one.
		internal static bool send(MonoBehaviour b, string method, object[] args)
		{
			MethodInfo m = find(b.GetType(), method, args == null ? 0 : args.Length);
			if (m == null)
			{
				return false;
			}
			object[] pass = m.GetParameters().Length == 0 ? null : args;
			try
			{
				m.Invoke(b, pass);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(b.GetType().Name + "." + method + ": " + e.InnerException);
			}
			return true;
		}

		static MethodInfo find(Type type, string method, int argCount)
		{
			string key = type.FullName + "." + method + "/" + argCount;
			MethodInfo m;
			if (s_methods.TryGetValue(key, out m))
			{
				return m;
			}
			for (Type t = type; t != null && m == null; t = t.BaseType)
			{
				foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int count = candidate.GetParameters().Length;
					if (candidate.Name == method && (count == argCount || count == 0))
					{
						m = candidate;
						if (count == argCount)
						{
							break;
						}
					}
				}
			}
			s_methods[key] = m;
			return m;
		}

		internal static void registerComponent(Component c)
		{
			if (c is MonoBehaviour)
			{
				s_behaviours.Add((MonoBehaviour)c);
			}
		}

		// A component added to an object: scripts on an active object in the scene wake at once.
		internal static void added(Component c)
		{
			registerComponent(c);
			if (c.gameObject.inScene && c.gameObject.activeInHierarchy)
			{
				wake(c);
			}
		}

		// Awake for a script; a sound or particle system set to play on awake starts.
		static void wake(Component c)
		{
			if (!c.m_awoken && c.alive)
			{
				c.m_awoken = true;
				c.awake();
			}
		}

		// Wakes the scripts of a tree that has become active in the scene.
		internal static void awaken(GameObject go)
		{
			if (!go.inScene || !go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in go.m_components.ToArray())
			{
				wake(c);
			}
			foreach (Transform child in go.transform.m_children.ToArray())
			{
				awaken(child.gameObject);
			}
		}

		static void destroyPending()
		{
			while (s_toDestroy.Count > 0)
			{
				Object[] pending = s_toDestroy.ToArray();
				s_toDestroy.Clear();
				foreach (Object o in pending)
				{
					if (o is GameObject)
					{
						destroyTree((GameObject)o);
					}
					else if (o is Component && o.alive)
					{
						destroyComponent((Component)o);
					}
					else
					{
						o.m_destroyed = true;
					}
				}
			}
		}

		static void destroyComponent(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.m_awoken)
			{
				send(b, "OnDestroy", null);
			}
			c.m_destroyed = true;
			c.gameObject.m_components.Remove(c);
			if (b != null)
			{
				s_behaviours.Remove(b);
			}
		}

		static void destroyTree(GameObject go)
		{
			if (!go.alive)
			{
				return;
			}
			foreach (Transform child in go.transform.m_children.ToArray())
			{
				destroyTree(child.gameObject);
			}
			foreach (Component c in go.m_components.ToArray())
			{
				destroyComponent(c);
			}
			go.m_destroyed = true;
			if (go.transform.m_parent != null)
			{
				go.transform.m_parent.m_children.Remove(go.transform);
			}
			s_objects.Remove(go);
		}

		// A requested level takes effect: everything but DontDestroyOnLoad objects goes, and the scene is built.
		static void loadRequested()
		{
			if (s_requestedLevel < 0)
			{
				return;
			}
			int level = s_requestedLevel;
			s_requestedLevel = -1;
			foreach (GameObject go in s_objects.ToArray())
			{
				if (go.alive && go.transform.m_parent == null && !go.m_keepOnLoad && !go.m_asset)
				{
					destroyTree(go);
				}
			}
			s_loadedLevel = level;
			s_scenes[level].Value();
		}
	}

	// One thing the GUI drew: a text, or a texture by name, in GUI coordinates.
	public class Drawn
	{
		public string text;
		public string texture;
		public Rect rect;
		public Color color;

		public override string ToString()
		{
			return (text != null ? "label \"" + text.Replace("\n", "\\n") + "\"" : "texture " + texture) + " " + rect + " " + color;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute
	{
	}

	public static class Time
	{
		internal static float s_deltaTime;
		internal static float s_realtime;
		internal static bool s_inFixed;
		static float s_timeScale = 1;

		internal static void reset()
		{
			s_deltaTime = 0;
			s_realtime = 0;
			s_inFixed = false;
			s_timeScale = 1;
		}

		public static float deltaTime { get { return s_inFixed ? fixedDeltaTime : s_deltaTime; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float realtimeSinceStartup { get { return s_realtime; } }
		public static float timeScale { get { return s_timeScale; } set { s_timeScale = value; } }
	}

	public enum RuntimePlatform
	{
		OSXEditor,
		OSXPlayer,
		WindowsPlayer,
		OSXWebPlayer,
		WindowsWebPlayer,
		WindowsEditor,
		Android
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static int targetFrameRate;

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name)
		{
			int index = Host.sceneIndex(name);
			if (index < 0)
			{
				Debug.LogError("Level '" + name + "' is not in the build");
				return;
			}
			Host.s_requestedLevel = index;
		}

		public static void LoadLevel(int index) { Host.s_requestedLevel = index; }
		public static int loadedLevel { get { return Host.s_loadedLevel; } }

		public static void Quit() { Host.Quit(); }

		// Nothing is rendered here, so there is nothing to capture.
		public static void CaptureScreenshot(string filename)
		{
			Debug.Log("CaptureScreenshot " + filename + ": no renderer in the stand-in");
		}
	}

	public static class Screen
	{
		public static int width;
		public static int height;
		public static bool showCursor;
		public static bool autorotateToPortrait;
		public static bool autorotateToPortraitUpsideDown;
		public static bool autorotateToLandscapeLeft;
		public static bool autorotateToLandscapeRight;

		internal static void reset()
		{
			width = 1280;
			height = 720;
			showCursor = true;
		}

		public static void SetResolution(int w, int h, bool fullscreen, int preferredRefreshRate)
		{
			width = w;
			height = h;
		}
	}

	public static class QualitySettings
	{
		public static int antiAliasing;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("warning: " + message); }

		public static void LogError(object message)
		{
			Host.errors.Add(message.ToString());
			Console.Error.WriteLine("error: " + message);
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			Object o;
			return Host.s_resources.TryGetValue(path, out o) ? o : null;
		}
	}
}
