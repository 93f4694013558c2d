// Stand-in for Unity's immediate GUI: labels and textures are recorded for the frame (Host.drawn), not drawn.
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public enum EventType
	{
		MouseDown,
		MouseUp,
		Repaint,
		Layout
	}

	public class Event
	{
		public EventType type;

		static Event s_current = new Event();
		public static Event current { get { return s_current; } }
	}

	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight
	}

	public enum ScaleMode
	{
		StretchToFill,
		ScaleToFit
	}

	public class GUIContent
	{
		public string text;

		public GUIContent(string text)
		{
			this.text = text;
		}
	}

	public class GUIStyle
	{
		public Font font;
		public TextAnchor alignment;

		// The font's size is the number in its name (Asap40), else a plain 20.
		int size
		{
			get
			{
				Match m = font == null ? Match.Empty : Regex.Match(font.name ?? "", "([0-9]+)$");
				return m.Success ? int.Parse(m.Value) : 20;
			}
		}

		/// <summary>
		/// Line height in this stub is 1.2 times the number ending the font's name, so Asap40 gives
		/// 48. In Unity it comes from the font's real metrics.
		/// </summary>
		public float lineHeight { get { return size * 1.2f; } }

		public Vector2 CalcSize(GUIContent content)
		{
			string[] lines = (content.text ?? "").Split('\n');
			int longest = 0;
			foreach (string l in lines)
			{
				longest = Mathf.Max(longest, l.Length);
			}
			return new Vector2(longest * size * 0.5f, lines.Length * lineHeight);
		}
	}

	public class GUISkin
	{
		GUIStyle m_label = new GUIStyle();

		/// <summary>
		/// Any style name gives the one shared style here, whereas Unity looks the name up in the
		/// skin.
		/// </summary>
		public GUIStyle GetStyle(string name) { return m_label; }
	}

	public static class GUI
	{
		public static Color color;
		public static Color contentColor;
		public static Matrix4x4 matrix;
		static GUISkin s_skin = new GUISkin();

		public static GUISkin skin { get { return s_skin; } }

		internal static void reset()
		{
			color = Color.white;
			contentColor = Color.white;
			matrix = Matrix4x4.identity;
		}

		public static void Label(Rect position, string text)
		{
			Color c = new Color(color.r * contentColor.r, color.g * contentColor.g, color.b * contentColor.b, color.a * contentColor.a);
			Host.drawn.Add(new Drawn { text = text, rect = position, color = c });
		}

		public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill, true, 0); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image, scaleMode, true, 0); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { DrawTexture(position, image, scaleMode, alphaBlend, 0); }

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			if (image != null)
			{
				Host.drawn.Add(new Drawn { texture = image.name, rect = position, color = color });
			}
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			GUI.matrix.m_angle += angle;
			GUI.matrix.m_pivot = pivotPoint;
		}
	}
}
