/*
 * Animates an unlocked chopper with the same bob and yaw swing as the selection display. It adds a
 * height taken from m_appearCurve at the elapsed time, and it uses a base position supplied by the
 * caller.
 */
using UnityEngine;

public class ChopperUnlockMovementScript : MonoBehaviour 
{
	public GameObject m_chopper;
	
	public AnimationCurve m_appearCurve;
	
	private float m_timer;
	private Vector3 m_originalPosition;
	private Quaternion m_originalRotation;
	
	void Start () 
	{
		reset();
		m_timer = 0.0f;
	}
	
	void Update () 
	{
		if( null != m_chopper )
		{
			m_timer += Time.deltaTime;
			
			float posOffset = Mathf.Sin( m_timer * 4.0f )*0.05f;
			posOffset += Mathf.Sin( m_timer + 1.5435599f )*0.05f;
			
			// The curve's value at the current time is added to the height on top of the bobbing.
			float appear = m_appearCurve.Evaluate( m_timer );
			posOffset += appear;
			
			Vector3 pos = new Vector3( m_originalPosition.x, m_originalPosition.y + posOffset, m_originalPosition.z );
			
			m_chopper.transform.position = pos;
			
			
			float angleOff = Mathf.Sin( m_timer * 0.8f )*45.0f;
			
			m_chopper.transform.rotation = m_originalRotation;
			
			m_chopper.transform.Rotate( Vector3.up , angleOff ); 
			
		}
		
	}
	
	public void reset()
	{
		m_timer = 0.0f;
		m_chopper = null;
	}
	
	public void setChopper( GameObject chopper, Vector3 originalPosition )
	
	{
		m_chopper = chopper;
		
		m_originalPosition = originalPosition;
		
		m_originalRotation = m_chopper.transform.rotation;
	}
	
}
