/*
 * Turns an object 180 degrees about its local X or Y axis, alternating rest and flip phases. A
 * flip lasts m_flipDuration seconds, shaped by m_curve. A rest ends after m_staticDuration or,
 * when m_switched is set, once OnSwitch has raised the flag. The angle is applied on top of the
 * local rotation captured in Start, and nothing moves unless the game monitor is active or preview
 * mode is on.
 */
using UnityEngine;

public class FlipperScript : MonoBehaviour
{
	private GameMonitorScript m_gameMonitorScript;
	
	private Quaternion m_originalRotation = Quaternion.identity;
	public	float	   m_flipDuration	  = 0.6f;
	private bool	   m_flipped		  = false;
	private bool	   m_flipping		  = false;
	public  float	   m_staticDuration   = 2.0f; //Length of time an object stays in one of it's orientations

	private float      m_timer;
	public  AnimationCurve m_curve;

	public bool		m_UseXAxis = true;
	public bool		m_PingPong = true;
	public bool     m_switched = false;
	/// <summary>
	/// Cleared at the end of every active Update, so a switch that arrives during a flip is
	/// discarded.
	/// </summary>
	private 	bool     m_switch = false;
	
	public bool 	m_Reverse =false;
	
	private void Awake()
	{
		m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;
	}

	void Start ()
	{
		m_flipped		= false;
		m_flipping		= false;
		m_timer			= 0;
		m_switch		= false;
		
		m_originalRotation = transform.localRotation;
	}
	
	private void OnSwitch()
	{
		m_switch = true;
	}

	void Update ()
	{
		if(m_gameMonitorScript)
		{
			if(m_gameMonitorScript.isActive() || SuperCore.instance().isPreviewMode())
			{
				m_timer += Time.deltaTime;
				
				float angle  = 0.0f;
				float framAngle = 1;
				
				// A negative sign turns the flip the other way round the same axis.
				if(m_Reverse)
				{
					framAngle = -1;
				}
				
				if(m_flipping)
				{
					float fraction = m_timer / m_flipDuration;
					// When the flip time runs out, the state toggles and this frame falls into the
					// rest branch below, which snaps to the exact end angle.
					if(fraction > 1.0f)
					{
						m_flipping  = false;
						m_flipped   = !m_flipped;
						m_timer = 0;
					}
					else 
					{	
						float lerpValue = m_curve.Evaluate(fraction);
						
						if(m_PingPong)
						{
							if(m_flipped)
							{
								angle = 180.0f * framAngle * (1 - lerpValue);
							}
							else
							{
								angle = 180.0f * framAngle * lerpValue;		
							}
						}
						
						else
						{
							if(m_flipped)
							{
								// Without ping-pong, the way back runs from 180 to 360 instead of
								// to 0, so the object keeps turning one way; e.g. lerpValue 0.5
								// gives 360 - 90 = 270.
								angle = 360.0f - 180.0f * framAngle * (1 - lerpValue);
							}
							else 
							{
								//180 degrees
								angle = 180.0f * framAngle * lerpValue;		
							}
						}
					}
				}
				
				if(!m_flipping)
				{
					if(m_flipped)
					{
						angle = framAngle * 180;
					}
					else 
					{
						angle = 0;
					}
					
					bool testForExitState = false;
					
					if(m_switched)
					{
						testForExitState = m_switch;
					}
					else
					{
						// With m_staticDuration 2, the rest ends on the first frame after 2
						// seconds.
						float staticFraction = m_timer / m_staticDuration;
						if(staticFraction > 1)
						{
							testForExitState = true;	
						}
					}
					
					if(testForExitState)
					{
						m_flipping	= true;
						m_timer		= 0;					
					}
				}
				
				m_switch = false;
				
				if(m_UseXAxis)
				{
					transform.localRotation = m_originalRotation * Quaternion.AngleAxis(angle, Vector3.right);
				}
				else
				{
					transform.localRotation = m_originalRotation * Quaternion.AngleAxis(angle, Vector3.up);
				}	
			}
		}
	}
}
