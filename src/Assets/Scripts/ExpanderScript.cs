/*
 * Moves this object in and out from its parent along its starting horizontal offset, sampling a
 * curve over time. It only advances while the game monitor is active or preview mode is on.
 */
using UnityEngine;

public class ExpanderScript : MonoBehaviour
{
	private Vector3 m_originalOffset = Vector3.zero;
	private Vector3 m_parentPosition = Vector3.zero;
	public  float   m_frequency      = 2.0f;
	public  float   m_maximumScale   = 2.0f;
	private float   m_timer;
	private GameMonitorScript m_gameMonitorScript;

	public AnimationCurve m_movementCurve;

	private void Awake()
	{
		m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;
	}	
	
	void Start()
	{
		m_parentPosition = this.transform.parent.position;
		m_originalOffset = this.transform.position - m_parentPosition;
		// Dropping y puts the object at the parent's height from the first moving frame, so only
		// the horizontal distance is scaled.
		m_originalOffset.y = 0;
	}
	
	void Update()
	{
		if(m_gameMonitorScript)
		{
			if(m_gameMonitorScript.isActive() || SuperCore.instance().isPreviewMode())
			{
				m_timer += Time.deltaTime;
				float place = m_timer * m_frequency;
				float wh = m_movementCurve.Evaluate(place);
				// Curve value 0 keeps the original distance and 1 doubles it; e.g. an offset of 3
				// with wh 0.5 gives 4.5. The parent position is read once in Start.
				this.transform.position = m_parentPosition + m_originalOffset * (1 + wh);
			}
		}
	}
}
