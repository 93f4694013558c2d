// Stand-in for Unity's rendering objects: they keep their state; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		int m_width;
		int m_height;

		// Host: a blank placeholder texture of a plain size.
		public Texture(string name, int width, int height)
		{
			this.name = name;
			m_width = width;
			m_height = height;
		}

		public int width { get { return m_width; } }
		public int height { get { return m_height; } }
	}

	public class Font : Object
	{
		public Font(string name)
		{
			this.name = name;
		}
	}

	public enum RenderTextureFormat
	{
		ARGB32,
		Default
	}

	public class RenderTexture : Texture
	{
		public RenderTextureFormat format;

		public static RenderTexture active;

		public RenderTexture(int width, int height) : base("RenderTexture", width, height) { }
	}

	public static class Graphics
	{
		// Copies one image into another: here, the target takes the source's name.
		public static void Blit(Texture source, RenderTexture dest)
		{
			if (dest != null)
			{
				dest.name = source.name;
			}
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public int renderQueue = 2000;

		public Material(string name)
		{
			this.name = name;
		}

		internal Material copy() { return (Material)cloneShallow(); }
	}

	public class Renderer : Component
	{
		Material m_material;
		Renderer m_owner;

		// As in Unity, a renderer's material is its own copy once asked for.
		public Material material
		{
			get
			{
				if (m_material == null)
				{
					m_material = new Material("Default-Material");
				}
				else if (m_owner != this)
				{
					m_material = m_material.copy();
				}
				m_owner = this;
				return m_material;
			}
			set
			{
				m_material = value;
				m_owner = null;
			}
		}
	}

	public enum RenderingPath
	{
		VertexLit,
		Forward,
		DeferredLighting
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public RenderingPath renderingPath = RenderingPath.Forward;
		static RenderTexture s_screenSource;

		internal static void reset() { s_screenSource = null; }

		public RenderingPath actualRenderingPath { get { return renderingPath; } }

		// The first active camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled)
					{
						return c;
					}
				}
				return null;
			}
		}

		// Perspective projection to the screen (origin bottom left); z is the distance in front.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = transform.InverseTransformPoint(p);
			float focal = (Screen.height * 0.5f) / (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float z = local.z;
			if (System.Math.Abs(z) < 1e-5f)
			{
				z = 1e-5f;
			}
			return new Vector3(Screen.width * 0.5f + local.x / z * focal, Screen.height * 0.5f + local.y / z * focal, local.z);
		}

		// Each active camera's scripts get OnPreRender, then OnRenderImage with the frame's image.
		internal static void render()
		{
			if (s_screenSource == null)
			{
				s_screenSource = new RenderTexture(Screen.width, Screen.height);
			}
			List<Camera> cameras = new List<Camera>();
			foreach (GameObject go in Host.live())
			{
				Camera c = go.GetComponent<Camera>();
				if (c != null && c.enabled && go.activeInHierarchy)
				{
					cameras.Add(c);
				}
			}
			foreach (Camera c in cameras)
			{
				Host.sendTo(c.gameObject, "OnPreRender", null);
				s_screenSource.name = "frame of " + c.gameObject.name;
				Host.sendTo(c.gameObject, "OnRenderImage", new object[] { s_screenSource, null });
			}
		}
	}
}
