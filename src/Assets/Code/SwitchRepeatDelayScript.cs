/*
 * Delays each received OnSwitch by m_switchDelay seconds, then forwards OnSwitch to m_target;
 * another switch during the wait restarts the countdown.
 */
using UnityEngine;

public class SwitchRepeatDelayScript : MonoBehaviour
{
	public	GameObject				m_target;
	public	float					m_switchDelay =		0.3f;

	private float					m_timer;
	
	private void Start()
	{
		m_timer = -1.0f;
	}
	
	private void OnSwitch()
	{
		m_timer = m_switchDelay;
	}
	
	private void Update()
	{
		// A negative timer means idle, so the message is sent once, when the countdown first drops
		// below zero.
		if( m_timer >= 0 )
		{
			m_timer -= Time.deltaTime;
			if( m_timer < 0 )
			{
				m_target.SendMessage( "OnSwitch" );
			}
		}
	}
}
