// Stand-in for Unity: the transform, with world and local position and rotation through the parent chain.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Position and rotation are stored relative to the parent and turned into world values by
	/// walking up the parent chain, which applies each level's rotation and then its offset.
	/// </summary>
	public enum Space
	{
		World,
		Self
	}

	public class Transform : Component
	{
		internal Vector3 m_localPosition;
		internal Quaternion m_localRotation = Quaternion.identity;
		internal Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value.normalised(); } }

		public Vector3 localEulerAngles
		{
			get { return m_localRotation.eulerAngles; }
			set { m_localRotation = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = (m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value).normalised(); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Transform root { get { return m_parent == null ? this : m_parent.root; } }
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (m_parent != null)
				{
					m_parent.m_children.Remove(this);
				}
				m_parent = value;
				if (value != null)
				{
					value.m_children.Add(this);
				}
				position = p;
				rotation = r;
				if (value != null)
				{
					Host.awaken(gameObject);
				}
			}
		}

		/// <summary>
		/// Unlike Unity, which also applies the scale of the parent chain, this stub keeps no
		/// scale, so a point is only rotated and offset.
		/// </summary>
		internal Vector3 TransformPoint(Vector3 p)
		{
			return position + rotation * p;
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			return Quaternion.Inverse(rotation) * (p - position);
		}

		internal Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }

		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			rotateBy(Quaternion.Euler(eulerAngles), relativeTo);
		}

		public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			rotateBy(Quaternion.AngleAxis(angle, axis), relativeTo);
		}

		void rotateBy(Quaternion q, Space relativeTo)
		{
			if (relativeTo == Space.Self)
			{
				localRotation = m_localRotation * q;
			}
			else
			{
				rotation = q * rotation;
			}
		}

		public void LookAt(Vector3 target) { LookAt(target, Vector3.up); }

		public void LookAt(Vector3 target, Vector3 worldUp)
		{
			Vector3 dir = target - position;
			if (dir.sqrMagnitude > 1e-10f)
			{
				rotation = Quaternion.LookRotation(dir, worldUp);
			}
		}

	}
}
