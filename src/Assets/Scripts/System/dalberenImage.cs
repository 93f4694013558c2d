/*
 * Draws a fixed-size texture centred on a point and fades it in and out over 0.3 s each, using the
 * same kind of state machine as the button but with no input. It starts inactive and hidden until
 * Start is called. Update must run each frame and uses Time.deltaTime, and RequestExit fades it
 * out until isInactive is true.
 */
using UnityEngine;

public class dalberenImage 
{
	private enum state
	{
		kstate_null, 
		kstate_appear,
		kstate_active,
		kstate_disappear,
		kstate_inactive,
	};

	Texture m_texture;
	int m_positionX;			///< Position of the middle of the button
	int m_positionY;			///< Position of the middle of the button
	int m_width;
	int m_height;

	float m_alpha = 1.0f;

	state m_currentState;
	state m_nextState;
	float m_stateTimer = 0;
	bool m_exitRequest;

	public dalberenImage(Texture texture, int positionX, int positionY, int width, int height)
	{
		m_texture = texture;
		m_positionX = positionX;
		m_positionY = positionY;
		m_width = width;
		m_height = height;

		// Both states start inactive, so nothing is drawn before Start.
		m_currentState = state.kstate_inactive;
		m_nextState = state.kstate_inactive;
	}

	public void RequestExit()
	{
		m_exitRequest = true;
	}

	public bool isInactive()
	{
		return (state.kstate_inactive == m_currentState);
	}
	
	public void Start()
	{
		m_exitRequest = false;
		m_alpha = 0.0f;
		
		m_currentState = state.kstate_null;
		m_nextState = state.kstate_appear;
	}

	public void Update()
	{	
		//let process the state machine
		if (m_currentState != m_nextState)
		{
			m_currentState = m_nextState;
			switch (m_currentState)
			{
				case state.kstate_appear:
					m_alpha = 0.0f;
					break;
				default:
					break;
			}
			m_stateTimer = 0.0f;
		}
		else
		{
			m_stateTimer+= Time.deltaTime;
		}

		switch (m_currentState)
		{
			case state.kstate_appear:
				// Dividing by 0.3 takes alpha from 0 to 1 in 0.3 s.
				m_alpha+= Time.deltaTime/0.3f;		
				if (m_alpha > 1.0f)
				{
					m_alpha = 1.0f;
					m_nextState = state.kstate_active;
				}
				break;

			case state.kstate_active:
				if (m_exitRequest)
					m_nextState = state.kstate_disappear;
				break;

			case state.kstate_disappear:
				m_alpha-= Time.deltaTime/0.3f;		
				if (m_alpha < 0.0f)
				{
					m_alpha = 0.0f;
					m_nextState = state.kstate_inactive;
				}
				break;

			case state.kstate_inactive:
				m_alpha = 0.0f;
				break;
				
			default:
				break;
		}
	}

	public void OnGUI() {
		if (!Event.current.type.Equals(EventType.Repaint))
		{
			return;
		}
		if (!(isInactive()))
		{
			// Opacity is alpha squared, as in the button, so the fade starts slowly.
			GUI.color = new Color(1,1,1,m_alpha*m_alpha);
			int drawX = m_positionX - m_width/2;
			int drawY = m_positionY - m_height/2;
			GUI.DrawTexture (new Rect(drawX,drawY,m_width,m_height),m_texture,ScaleMode.ScaleToFit,true,0.0f);
		}
	}
}
