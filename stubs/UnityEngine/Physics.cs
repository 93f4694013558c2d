// Stand-in for Unity's physics, plain: rigidbodies integrate forces, gravity and torque each fixed step;
// colliders are boxes around their objects; overlaps that begin or end send the trigger and collision
// messages; a solid collider without a rigidbody holds a body on its top; wheels push their body along.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only Force exists here, and AddForce ignores the mode it is given; Unity also offers
	/// Acceleration, Impulse and VelocityChange.
	/// </summary>
	public enum ForceMode
	{
		Force
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public bool isKinematic;
		public float mass = 1;
		public float drag;
		public float angularDrag = 0.05f;
		Vector3 m_centerOfMass;
		internal Vector3 m_force;
		internal Vector3 m_torque;

		public Vector3 centerOfMass { get { return m_centerOfMass; } set { m_centerOfMass = value; } }
		internal Vector3 worldCenterOfMass { get { return transform.TransformPoint(m_centerOfMass); } }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			m_force += force;
		}

		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForceAtPosition(force, position, ForceMode.Force); }

		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
		{
			AddForce(force, mode);
			m_torque += Vector3.Cross(position - worldCenterOfMass, force);
		}

		public void AddTorque(Vector3 torque) { m_torque += torque; }

		public void AddRelativeTorque(float x, float y, float z)
		{
			m_torque += transform.rotation * new Vector3(x, y, z);
		}

		// One fixed step: forces, gravity and torque, with drag; inertia is taken as the mass.
		internal void integrate(float dt)
		{
			Vector3 acceleration = m_force / mass + (useGravity ? Physics.gravity : Vector3.zero);
			velocity = (velocity + acceleration * dt) * (1.0f / (1.0f + drag * dt));
			angularVelocity = (angularVelocity + m_torque / mass * dt) * (1.0f / (1.0f + angularDrag * dt));
			m_force = Vector3.zero;
			m_torque = Vector3.zero;
			transform.position += velocity * dt;
			float rate = angularVelocity.magnitude;
			if (rate > 1e-6f)
			{
				transform.rotation = Quaternion.AngleAxis(rate * dt * Mathf.Rad2Deg, angularVelocity / rate) * transform.rotation;
			}
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		bool m_enabled = true;

		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }

		// The nearest rigidbody up the parent chain.
		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.gameObject.rigidbody;
					if (r != null)
					{
						return r;
					}
				}
				return null;
			}
		}

		internal virtual bool box { get { return false; } }
		internal virtual void worldBounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }

		public Vector3 ClosestPointOnBounds(Vector3 p)
		{
			Vector3 min, max;
			worldBounds(out min, out max);
			return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override bool box { get { return true; } }

		// The world-aligned box around the turned box.
		internal override void worldBounds(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + new Vector3((i & 1) != 0 ? size.x : -size.x, (i & 2) != 0 ? size.y : -size.y, (i & 4) != 0 ? size.z : -size.z) * 0.5f;
				Vector3 w = transform.TransformPoint(corner);
				min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
				max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
			}
		}
	}

	public struct WheelFrictionCurve
	{
		public float stiffness;
	}

	public struct WheelHit
	{
		public Vector3 point;
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		public float suspensionDistance = 0.1f;
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { stiffness = 1 };
		public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { stiffness = 1 };
		float m_rpm;

		public float rpm { get { return m_rpm; } }

		// The nearest body up the parent chain that forces move: a wheel's own kinematic body rides on it.
		internal Rigidbody drivenBody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.gameObject.rigidbody;
					if (r != null && !r.isKinematic)
					{
						return r;
					}
				}
				return null;
			}
		}

		public bool GetGroundHit(out WheelHit hit)
		{
			RaycastHit ray;
			hit = new WheelHit();
			if (Physics.Raycast(transform.position, -transform.up, out ray, radius + suspensionDistance))
			{
				hit.point = ray.point;
				return true;
			}
			return false;
		}

		// On the ground, the wheel drives its body along its steered heading, brakes it and holds it from sliding sideways.
		internal void step(float dt, int wheelsOnBody)
		{
			Rigidbody body = drivenBody;
			WheelHit hit;
			if (body == null || !GetGroundHit(out hit))
			{
				m_rpm = 0;
				return;
			}
			Vector3 heading = Quaternion.AngleAxis(steerAngle, transform.up) * transform.forward;
			Vector3 side = Vector3.Cross(transform.up, heading);
			// Pushed level with the centre of mass, the wheel turns the body but does not tip it.
			Vector3 centre = body.worldCenterOfMass;
			Vector3 up = body.transform.up;
			Vector3 at = transform.position + up * Vector3.Dot(centre - transform.position, up);
			Vector3 pointVelocity = body.velocity + Vector3.Cross(body.angularVelocity, at - centre);
			float forwardSpeed = Vector3.Dot(pointVelocity, heading);
			float sideSpeed = Vector3.Dot(pointVelocity, side);
			float share = body.mass / Math.Max(wheelsOnBody, 1);
			Vector3 force = heading * (motorTorque / radius * forwardFriction.stiffness);
			float brake = Math.Min(brakeTorque / radius, Math.Abs(forwardSpeed) * share / dt);
			force -= heading * (Math.Sign(forwardSpeed) * brake);
			force -= side * (sideSpeed * share / dt * Mathf.Clamp01(sidewaysFriction.stiffness * 0.5f));
			body.AddForceAtPosition(force, at);
			// Here rpm is the body's forward speed at the wheel turned into turns per minute, so 2
			// m/s with radius 0.5 gives 2 / (2π·0.5) · 60 ≈ 38.2. Unity's rpm is the simulated
			// wheel's own spin, which can differ from this when the wheel slips.
			m_rpm = forwardSpeed / (2 * Mathf.PI * radius) * 60;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider.transform; } }
	}

	public struct ContactPoint
	{
		public Collider otherCollider;
	}

	public class Collision
	{
		internal Collider m_collider;
		public ContactPoint[] contacts;

		public GameObject gameObject { get { return m_collider.gameObject; } }
	}

	public enum ConfigurableJointMotion
	{
		Locked,
		Limited,
		Free
	}

	// Holds the connected body where it was, relative to this object's anchor, when the joint took hold.
	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor;
		public bool autoConfigureConnectedAnchor = true;
		Rigidbody m_heldBody;
		Vector3 m_offset;

		internal virtual bool locked { get { return true; } }

		internal void step()
		{
			if (connectedBody == null || !locked)
			{
				m_heldBody = null;
				return;
			}
			Vector3 anchorPoint = transform.TransformPoint(anchor);
			if (m_heldBody != connectedBody)
			{
				m_heldBody = connectedBody;
				m_offset = Quaternion.Inverse(transform.rotation) * (connectedBody.transform.position - anchorPoint);
			}
			// The connected body is moved straight to its held place and given this object's
			// velocity, or zero without a rigidbody. Unity's joints hold bodies through solver
			// constraints and leave velocities to the simulation.
			connectedBody.transform.position = anchorPoint + transform.rotation * m_offset;
			Rigidbody own = gameObject.rigidbody;
			connectedBody.velocity = own != null ? own.velocity : Vector3.zero;
		}
	}

	public class ConfigurableJoint : Joint
	{
		public ConfigurableJointMotion xMotion = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion yMotion = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion zMotion = ConfigurableJointMotion.Free;

		internal override bool locked
		{
			// Limited counts as not locked here, and angular motions are not looked at; in Unity a
			// Limited axis keeps the body within the joint's linear limit.
			get { return xMotion == ConfigurableJointMotion.Locked && yMotion == ConfigurableJointMotion.Locked && zMotion == ConfigurableJointMotion.Locked; }
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		const float Contact = 0.01f;
		static HashSet<string> s_touching = new HashSet<string>();
		static Dictionary<string, Collider[]> s_pairs = new Dictionary<string, Collider[]>();

		internal static void reset()
		{
			s_touching.Clear();
			s_pairs.Clear();
		}

		static List<T> all<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Host.live())
			{
				if (go.activeInHierarchy)
				{
					foreach (Component c in go.m_components)
					{
						if (c is T && c.alive)
						{
							found.Add((T)c);
						}
					}
				}
			}
			return found;
		}

		internal static void step(float dt)
		{
			List<Collider> colliders = all<Collider>().FindAll(c => c.enabled);
			List<WheelCollider> wheels = new List<WheelCollider>();
			foreach (Collider c in colliders)
			{
				if (c is WheelCollider)
				{
					wheels.Add((WheelCollider)c);
				}
			}
			foreach (WheelCollider w in wheels)
			{
				w.step(dt, wheels.FindAll(o => o.drivenBody == w.drivenBody).Count);
			}
			foreach (Rigidbody r in all<Rigidbody>())
			{
				if (!r.isKinematic)
				{
					r.integrate(dt);
				}
			}
			foreach (Joint j in all<Joint>())
			{
				j.step();
			}
			List<Collider> boxes = colliders.FindAll(c => c.box);
			foreach (Collider c in boxes)
			{
				Rigidbody body = c.attachedRigidbody;
				if (!c.isTrigger && body != null && !body.isKinematic)
				{
					foreach (Collider solid in boxes)
					{
						if (!solid.isTrigger && solid.attachedRigidbody == null)
						{
							pushOut(c, body, solid);
						}
					}
				}
			}
			contacts(boxes);
		}

		// Moves the body out of a solid the shortest way, and stops it moving into it.
		static void pushOut(Collider c, Rigidbody body, Collider solid)
		{
			Vector3 aMin, aMax, bMin, bMax;
			c.worldBounds(out aMin, out aMax);
			solid.worldBounds(out bMin, out bMax);
			float[] push = { bMax.x - aMin.x, bMin.x - aMax.x, bMax.y - aMin.y, bMin.y - aMax.y, bMax.z - aMin.z, bMin.z - aMax.z };
			for (int i = 0; i < 6; i += 2)
			{
				if (push[i] <= 0 || push[i + 1] >= 0)
				{
					return;
				}
			}
			int best = 0;
			for (int i = 1; i < 6; i++)
			{
				if (Math.Abs(push[i]) < Math.Abs(push[best]))
				{
					best = i;
				}
			}
			// Rising out of a solid beneath is preferred to a sideways push of about the same size.
			if (push[2] < Math.Abs(push[best]) + Contact * 10)
			{
				best = 2;
			}
			Vector3 axis = best < 2 ? Vector3.right : (best < 4 ? Vector3.up : Vector3.forward);
			body.transform.position += axis * push[best];
			float into = Vector3.Dot(body.velocity, axis) * Math.Sign(push[best]);
			if (into < 0)
			{
				body.velocity -= axis * Vector3.Dot(body.velocity, axis);
			}
		}

		static bool overlap(Collider a, Collider b, float margin)
		{
			Vector3 aMin, aMax, bMin, bMax;
			a.worldBounds(out aMin, out aMax);
			b.worldBounds(out bMin, out bMax);
			return aMin.x <= bMax.x + margin && bMin.x <= aMax.x + margin
				&& aMin.y <= bMax.y + margin && bMin.y <= aMax.y + margin
				&& aMin.z <= bMax.z + margin && bMin.z <= aMax.z + margin;
		}

		// Overlaps that begin or end between a rigidbody's collider and another send their messages.
		static void contacts(List<Collider> boxes)
		{
			HashSet<string> now = new HashSet<string>();
			List<Collider[]> began = new List<Collider[]>();
			for (int i = 0; i < boxes.Count; i++)
			{
				for (int j = i + 1; j < boxes.Count; j++)
				{
					Collider a = boxes[i];
					Collider b = boxes[j];
					Rigidbody ra = a.attachedRigidbody;
					Rigidbody rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb)
					{
						continue;
					}
					bool trigger = a.isTrigger || b.isTrigger;
					bool moving = (ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic);
					if (!trigger && !moving)
					{
						continue;
					}
					if (overlap(a, b, trigger ? 0 : Contact))
					{
						string key = a.GetHashCode() + ":" + b.GetHashCode();
						now.Add(key);
						s_pairs[key] = new Collider[] { a, b };
						if (!s_touching.Contains(key))
						{
							began.Add(s_pairs[key]);
						}
					}
				}
			}
			List<Collider[]> ended = new List<Collider[]>();
			foreach (string key in s_touching)
			{
				if (!now.Contains(key))
				{
					ended.Add(s_pairs[key]);
					s_pairs.Remove(key);
				}
			}
			s_touching = now;
			foreach (Collider[] pair in began)
			{
				if (pair[0].isTrigger || pair[1].isTrigger)
				{
					tell(pair[0], "OnTriggerEnter", pair[1]);
					tell(pair[1], "OnTriggerEnter", pair[0]);
				}
				else
				{
					tell(pair[0], "OnCollisionEnter", collision(pair[0], pair[1]));
					tell(pair[1], "OnCollisionEnter", collision(pair[1], pair[0]));
				}
			}
			// Only trigger pairs get an exit message here. This stub never sends OnCollisionExit
			// or any Stay message, which Unity sends when contact ends and while it lasts.
			foreach (Collider[] pair in ended)
			{
				// As in Unity, a collider that is switched off or made inactive leaves without a message.
				if ((pair[0].isTrigger || pair[1].isTrigger) && present(pair[0]) && present(pair[1]))
				{
					tell(pair[0], "OnTriggerExit", pair[1]);
					tell(pair[1], "OnTriggerExit", pair[0]);
				}
			}
		}

		static bool present(Collider c)
		{
			return c.alive && c.enabled && c.gameObject.inScene && c.gameObject.activeInHierarchy;
		}

		static Collision collision(Collider self, Collider other)
		{
			Collision c = new Collision();
			c.m_collider = other;
			// The one contact carries only the other collider; Unity's contacts also give the
			// point and normal.
			c.contacts = new ContactPoint[] { new ContactPoint { otherCollider = other } };
			return c;
		}

		// The collider's object hears it, and its rigidbody's object where that is another.
		static void tell(Collider c, string method, object arg)
		{
			if (!c.alive)
			{
				return;
			}
			Host.sendTo(c.gameObject, method, new object[] { arg });
			Rigidbody body = c.attachedRigidbody;
			if (body != null && body.gameObject != c.gameObject)
			{
				Host.sendTo(body.gameObject, method, new object[] { arg });
			}
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(origin, direction, out hit, float.PositiveInfinity); }

		// The nearest solid box along the ray; a box the ray starts inside is passed over, as in Unity.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = distance;
			bool found = false;
			foreach (Collider c in all<Collider>())
			{
				// Triggers are passed over here and there is no layer mask; with Unity's default
				// settings, raycasts also hit triggers.
				if (!c.enabled || c.isTrigger || !c.box)
				{
					continue;
				}
				Vector3 min, max;
				c.worldBounds(out min, out max);
				float tNear = 0, tFar = float.PositiveInfinity;
				bool inside = true;
				float[] o = { origin.x, origin.y, origin.z };
				float[] dir = { d.x, d.y, d.z };
				float[] lo = { min.x, min.y, min.z };
				float[] hi = { max.x, max.y, max.z };
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					inside &= o[i] >= lo[i] && o[i] <= hi[i];
					if (Math.Abs(dir[i]) < 1e-8f)
					{
						miss = o[i] < lo[i] || o[i] > hi[i];
						continue;
					}
					float t1 = (lo[i] - o[i]) / dir[i];
					float t2 = (hi[i] - o[i]) / dir[i];
					tNear = Math.Max(tNear, Math.Min(t1, t2));
					tFar = Math.Min(tFar, Math.Max(t1, t2));
					miss = tNear > tFar;
				}
				if (!miss && !inside && tNear <= best)
				{
					best = tNear;
					found = true;
					hit.point = origin + d * tNear;
					hit.distance = tNear;
					hit.collider = c;
				}
			}
			return found;
		}
	}
}
