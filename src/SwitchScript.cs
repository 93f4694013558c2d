/*
 * When struck while ready, sends OnSwitch to each target (just once if one-shot), plays its audio
 * and flags a hit; the next Update turns that flag into a curve-driven dip along the forward axis,
 * re-arming when the dip ends.
 */
using UnityEngine;

public class SwitchScript : MonoBehaviour {
	public GameObject[] m_targets;
	public float m_dipHeight = 0.1f, m_dipDuration = 1.2f;
	
	float m_timer;
	bool m_ready, m_dipping;
	public AnimationCurve m_dipCurve;
	float m_originalOffset;
	bool m_hit;

	public bool m_oneShot;
	int m_switchCount;

	// Use this for initialization
	void Start () {
		m_timer = 0.0f;
		m_ready = true;
		m_dipping = false;
		m_switchCount = 0;
		m_originalOffset = Mathf.Abs(transform.position.y - transform.parent.position.y);
	}
	
	// Update is called once per frame
	void Update () {
		if(m_dipping)
		{
			m_timer += Time.deltaTime;

			float t = m_timer / m_dipDuration;
			// Past the full duration, t is clamped to 1, which ends the dip and re-arms the
			// switch; e.g. timer 1.3 over duration 1.2 gives 1.08, clamped to 1.
			if(t > 1.0f)
			{
				t = 1.0f;
				m_dipping = false;
				m_ready = true;
			}

			float offset = m_dipCurve.Evaluate(t) * m_dipHeight;
			transform.position = transform.parent.position + transform.forward * (m_originalOffset + offset);
		}
		else
		{
			if(m_hit)
			{
				m_timer = 0.0f;
				m_dipping = true;
				m_ready = false;
			}
			transform.position = transform.parent.position + transform.forward * (m_originalOffset);
		}
		m_hit = false;
	}

	void OnCollisionEnter(Collision collision)
	{
		if(m_ready)
		{
			if(m_targets != null)
			{
				bool b = true;
				// A one-shot switch still dips and plays audio after its first activation,
				// skipping only the targets.
				if(m_oneShot && m_switchCount > 0)
					b = false;

				if(b)
				{
					foreach(GameObject go in m_targets)
					{
						go.SendMessage("OnSwitch");
					}
					m_switchCount += 1;
				}
			}

			audio.Play();
			m_hit = true;
		}
	}
}
