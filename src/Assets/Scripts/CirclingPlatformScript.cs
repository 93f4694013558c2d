/*
 * Moves this object around a pivot on a horizontal circle at a fixed height offset, one revolution
 * per m_timeForOneRevolution seconds.
 */
using UnityEngine;

public class CirclingPlatformScript : MonoBehaviour 
{
	public GameObject m_pivotGO;
	public float m_radius;
	private float m_time;
	public float m_timeForOneRevolution;
	public float m_phase;
	public float m_heightOffset;
	public bool m_reverse;
    
	void Start () 
	{
		m_time = 0.0f;
		// Calling Update here places the object on its circle before the first frame.
		Update();
	}
	
	void Update () 
	{
		m_time += Time.deltaTime;
		
		// Phase is measured in revolutions. A period of 4 s with phase 0.25 at time 0 gives t =
		// 0.25, an angle of 90 degrees.
		float t = (m_time + m_phase * m_timeForOneRevolution) / m_timeForOneRevolution;
		
		float angle = t * 360.0f;
		
		if( m_reverse)
		{
			angle *= -1.0f;
		}
		
		Vector3 offset = new Vector3( 0.0f, m_heightOffset, m_radius);
		
		Quaternion q = Quaternion.AngleAxis(angle, Vector3.up );
		
		offset = q * offset;
		
		this.transform.position = m_pivotGO.transform.position + offset;
		

	}
}
