/*
 * Floats a display chopper in place. setChopper records its pose, Update bobs it on two summed
 * sine waves and swings its yaw around the recorded rotation each frame, and reset stops the
 * motion.
 */
using UnityEngine;

public class ChopperSelectMovementScript : MonoBehaviour 
{
    
	public GameObject m_chopper;

	private float m_timer;
	private Vector3 m_originalPosition;
	private Quaternion m_originalRotation;

	void Start () 
	{
		reset();
	}
	
	void Update () 
	{
		if( null != m_chopper )
		{
		
			m_timer += Time.deltaTime;
			
			// Two sines of amplitude 0.05 each, so the height moves at most 0.1 either way.
			float posOffset = Mathf.Sin( m_timer * 4.0f )*0.05f;
			posOffset += Mathf.Sin( m_timer + 1.5435599f )*0.05f;
				
			Vector3 pos = new Vector3( m_originalPosition.x, m_originalPosition.y + posOffset, m_originalPosition.z );
			
			m_chopper.transform.position = pos;
			
			
			float angleOff = Mathf.Sin( m_timer * 0.8f )*45.0f;
			
			// The rotation is restored before rotating, so the ±45 degree swing does not
			// accumulate.
			m_chopper.transform.rotation = m_originalRotation;
			
			m_chopper.transform.Rotate( Vector3.up , angleOff ); 

		}

	}
	
	public void reset()
	{
		m_timer = 0.0f;
		m_chopper = null;
	}
	
	public void setChopper( GameObject chopper )
	
	{
		m_chopper = chopper;
		
		m_originalPosition = m_chopper.transform.position;
		
		m_originalRotation = m_chopper.transform.rotation;
	}
	
}
