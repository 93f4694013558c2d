// Stand-in for Unity: objects, game objects and components. A null or destroyed Object tests false.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class Object
	{
		string m_name;
		internal bool m_destroyed;
		internal bool m_dying;

		public string name
		{
			get { return this is Component ? ((Component)this).gameObject.name : m_name; }
			set
			{
				if (this is Component)
				{
					((Component)this).gameObject.name = value;
				}
				else
				{
					m_name = value;
				}
			}
		}

		internal bool alive { get { return !m_destroyed; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && o.alive; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || !a.alive;
			bool bNull = ReferenceEquals(b, null) || !b.alive;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Gives the bare name, or the type name when there is none, as for every Component; Unity
		/// adds the type in brackets after the name.
		/// </summary>
		public override string ToString() { return m_name ?? GetType().Name; }

		internal Object cloneShallow() { return (Object)MemberwiseClone(); }

		// Removed at the end of the frame.
		public static void Destroy(Object o)
		{
			if (o)
			{
				o.m_dying = true;
				Host.s_toDestroy.Add(o);
			}
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o is Component ? ((Component)o).gameObject : o as GameObject;
			if (go != null)
			{
				go.transform.root.gameObject.m_keepOnLoad = true;
			}
		}

		public static Object Instantiate(Object original)
		{
			if (original is GameObject)
			{
				return GameObject.clone((GameObject)original);
			}
			if (original is Component)
			{
				Component c = (Component)original;
				GameObject copy = GameObject.clone(c.gameObject);
				return copy.m_components[c.gameObject.m_components.IndexOf(c)];
			}
			return original.cloneShallow();
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Instantiate(original);
			Transform t = o is GameObject ? ((GameObject)o).transform : ((Component)o).transform;
			t.position = position;
			t.rotation = rotation;
			return o;
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;
		internal bool m_awoken;

		// Once, when its object is first active in the scene.
		internal virtual void awake() { }

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
		public bool CompareTag(string t) { return m_gameObject.tag == t; }

		public T GetComponent<T>() where T : class { return m_gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return m_gameObject.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() where T : class { return m_gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string method) { m_gameObject.SendMessage(method); }
		public void SendMessage(string method, object value, SendMessageOptions options) { m_gameObject.SendMessage(method, value, options); }
		public void BroadcastMessage(string method, SendMessageOptions options) { m_gameObject.BroadcastMessage(method, options); }

		public Rigidbody rigidbody { get { return m_gameObject.rigidbody; } }
		public Renderer renderer { get { return m_gameObject.renderer; } }
		public AudioSource audio { get { return m_gameObject.audio; } }
		public Collider collider { get { return m_gameObject.collider; } }
		public Camera camera { get { return m_gameObject.camera; } }
		public ParticleSystem particleSystem { get { return m_gameObject.particleSystem; } }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			// Only stores the flag: no OnEnable or OnDisable message is sent, as Unity would send.
			set { m_enabled = value; }
		}
	}

	// Scripts: their messages are found by name and sent by the Host in Unity's order.
	public class MonoBehaviour : Behaviour
	{
		internal bool m_started;

		internal override void awake() { Host.send(this, "Awake", null); }
	}

	public class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_keepOnLoad;
		internal bool m_asset;
		Transform m_transform;
		string m_tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			m_transform = new Transform();
			attach(m_transform);
			Host.s_objects.Add(this);
		}

		public Transform transform { get { return m_transform; } }
		public string tag { get { return m_tag; } set { m_tag = value; } }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool CompareTag(string t) { return m_tag == t; }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.m_parent)
				{
					if (!t.gameObject.m_activeSelf)
					{
						return false;
					}
				}
				return true;
			}
		}

		// In the running scene: not destroyed, and not part of a registered prefab.
		internal bool inScene { get { return alive && !m_transform.root.gameObject.m_asset; } }

		public void SetActive(bool value)
		{
			// Turning an object off only clears the flag here, with no OnDisable message as in
			// Unity.
			m_activeSelf = value;
			if (value)
			{
				Host.awaken(this);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T));
			attach(c);
			Host.added(c);
			return c;
		}

		void attach(Component c)
		{
			c.m_gameObject = this;
			m_components.Add(c);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in m_components)
			{
				if (c is T && c.alive)
				{
					return c as T;
				}
			}
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in m_components)
			{
				if (c.GetType().Name == type && c.alive)
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : class { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
		{
			List<T> found = new List<T>();
			collect(found, includeInactive);
			return found.ToArray();
		}

		void collect<T>(List<T> found, bool includeInactive) where T : class
		{
			if (!m_activeSelf && !includeInactive)
			{
				return;
			}
			foreach (Component c in m_components)
			{
				if (c is T && c.alive)
				{
					found.Add(c as T);
				}
			}
			foreach (Transform child in m_transform.m_children)
			{
				child.gameObject.collect(found, includeInactive);
			}
		}

		public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in m_components.ToArray())
			{
				if (c is MonoBehaviour && c.alive)
				{
					received |= Host.send((MonoBehaviour)c, method, value == null ? null : new object[] { value });
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + method + " has no receiver on " + name);
			}
		}

		public void BroadcastMessage(string method, SendMessageOptions options)
		{
			SendMessage(method, null, options);
			foreach (Transform child in m_transform.m_children.ToArray())
			{
				child.gameObject.BroadcastMessage(method, SendMessageOptions.DontRequireReceiver);
			}
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.live())
			{
				// Matches the whole name only; Unity's Find also accepts a path such as
				// parent/child.
				if (go.name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An unknown tag just yields an empty array, where Unity throws for a tag that is not
			// defined.
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Host.live())
			{
				if (go.m_tag == tag && go.activeInHierarchy)
				{
					found.Add(go);
				}
			}
			return found.ToArray();
		}

		// Copies a tree with its components; references inside the tree point at the copies.
		internal static GameObject clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = copyTree(original, map);
			foreach (Object o in map.Values)
			{
				if (o is Component)
				{
					remap((Component)o, map);
				}
			}
			copy.name = original.name + "(Clone)";
			Host.awaken(copy);
			return copy;
		}

		static GameObject copyTree(GameObject original, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name);
			copy.m_tag = original.m_tag;
			copy.m_activeSelf = original.m_activeSelf;
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.m_localPosition = original.transform.m_localPosition;
			copy.transform.m_localRotation = original.transform.m_localRotation;
			foreach (Component c in original.m_components)
			{
				if (c is Transform || !c.alive)
				{
					continue;
				}
				Component cc = (Component)c.cloneShallow();
				cc.m_awoken = false;
				if (cc is MonoBehaviour)
				{
					((MonoBehaviour)cc).m_started = false;
				}
				copy.attach(cc);
				Host.registerComponent(cc);
				map[c] = cc;
			}
			foreach (Transform child in original.transform.m_children)
			{
				GameObject childCopy = copyTree(child.gameObject, map);
				childCopy.transform.m_parent = copy.transform;
				copy.transform.m_children.Add(childCopy.transform);
			}
			return copy;
		}

		static void remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					Object mapped;
					if (v is Object && map.TryGetValue((Object)v, out mapped))
					{
						f.SetValue(c, mapped);
					}
				}
			}
		}
	}
}
