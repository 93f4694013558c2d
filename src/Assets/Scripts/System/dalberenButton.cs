/*
 * Implements an image button drawn in screen space, with fade-in, press and fade-out phases driven
 * by a small state machine. The owner calls Start to show it, Update once per frame to advance
 * states and learn whether it fired, and OnGUI to draw it. RequestExit fades it out, and
 * isInactive reports when that fade is done. A state set in one Update takes effect at the start
 * of the next one, which also resets the state timer; Kill and Spawn are likewise carried out in
 * the next Update.
 */
using UnityEngine;

public class dalberenButton 
{
	private enum state
	{
		kstate_null, 
		kstate_appear,
		kstate_active,
		kstate_pressed,
		kstate_pop_back,
		kstate_wait,
		kstate_disappear,
		kstate_inactive,
	};
	public float m_hitScaleX = 1.0f;
	public float m_hitScaleY = 1.0f;
	bool m_alive;				///< kiledin means this can be ignored in the update
	Texture m_unpressedTexture;	///< texture used when the button is unpressed
	bool m_buttonPressed;		///< boolean used to denote that the button is being pressed
	bool m_wastouched;			///< used to let us know that the last frame may have been touched
	int m_positionX;			///< Position of the middle of the button
	int m_positionY;			///< Position of the middle of the button
	public bool m_multiPress = false;
	public bool m_triggerOnTouch = false;
	float m_alpha = 1.0f;
	public float m_scale = 1.0f;

	Texture m_shadowTexture;
	int m_dropShadowDistance;
	float m_dropShadowAlpha;
	int m_pressedOffset;
	/// <summary>
	/// Seconds the fade-in is held back. Start sets alpha to -3 times this and alpha rises by 3 per
	/// second, so a delay of 0.2 starts at -0.6, stays hidden for 0.2 s and reaches full at about
	/// 0.53 s.
	/// </summary>
	float m_spawnDelay;

	bool m_requestKill;
	bool m_requestSpawn;
	state m_currentState;
	state m_nextState;
	float m_stateTimer = 0;
	bool m_exitRequest;

	public dalberenButton(Texture unpressed, int positionX, int positionY)
	{
		m_shadowTexture = null;
		m_dropShadowDistance = 0;
		m_dropShadowAlpha = 0.0f;
		m_pressedOffset = 4;

		m_unpressedTexture = unpressed;
		m_positionX = positionX;
		m_positionY = positionY;
		m_alive = true;
		m_requestKill = false;
		m_requestSpawn = false;
		m_spawnDelay = 0.0f;
	
	}

	public dalberenButton(Texture unpressed, Texture dropshadow, int positionX, int positionY, int dropShadowDistance, float dropShadowAlpha = 0.5f, int pressedOffset = 4)
	{
		m_shadowTexture = dropshadow;
		m_dropShadowDistance = dropShadowDistance;
		m_dropShadowAlpha = dropShadowAlpha;
		m_pressedOffset = pressedOffset;

		m_unpressedTexture = unpressed;
		m_positionX = positionX;
		m_positionY = positionY;
		m_alive = true;
		m_requestKill = false;
		m_requestSpawn = false;
		m_spawnDelay = 0.0f;
	}

	public void RequestExit()
	{
		m_exitRequest = true;
	}

	public bool isInactive()
	{
		// Requires the button to be alive, so a killed button never reports inactive.
		return m_alive&&(state.kstate_inactive == m_currentState);
	}
	
	public void Kill()
	{
		if (m_alive)
			m_requestKill = true;
	}

	public void Spawn()
	{
		if (!m_alive)
		{
			m_requestSpawn = true;
			Start();
		}
	}

	public void Start()
	{
		// Does nothing on a dead button; after Spawn, the restart happens in Update once alive is
		// restored.
		if (m_alive)
		{
			m_buttonPressed = false;
			m_wastouched = false;
			m_exitRequest = false;
			m_alpha = 0.0f-m_spawnDelay*3;

			m_currentState = state.kstate_null;
			m_nextState = state.kstate_appear;
		}
	}

	public bool Update(float timeDelta)
	{
		//first do the kill spawn functions
		if(m_requestKill)
		{
			m_alive = false;
			m_requestKill = false;
			return false;
		}

		if(m_requestSpawn)
		{
			m_alive = true;
			m_requestSpawn = false;
			Start();
		}

		if (!m_alive)
			return false;	//we are dead dont draw and you cant be pressed

		bool touched = false;
		bool justTouched = false;
		bool point_is_in = false;
		bool punched = false;
		if (isPointInButton(Input.mousePosition))
			point_is_in = true;

		// Lets first work out what inputs we have
		if (Input.GetMouseButton(0))
			touched = true;
		else if (m_wastouched)
			justTouched = true;


		//let process the state machine
		if (m_currentState != m_nextState)
		{
			m_currentState = m_nextState;
			switch (m_currentState)
			{
				case state.kstate_appear:
					m_alpha = 0.0f-m_spawnDelay*3;
					m_buttonPressed = false;
					break;
				case state.kstate_pop_back:
					m_buttonPressed = false;
					break;
				default:
					break;
			}
			m_stateTimer = 0.0f;
		}
		else
		{
			m_stateTimer+= timeDelta;
		}

		switch (m_currentState)
		{
			case state.kstate_appear:
				m_alpha+= timeDelta*3;		
				if (m_alpha > 1.0f)
				{
					m_alpha = 1.0f;
					m_nextState = state.kstate_active;
				}
				break;

			case state.kstate_active:
				// Exit takes priority over input. A press counts only when the button goes down
				// inside the hit area on this frame, so a touch dragged in from outside starts
				// nothing; with triggerOnTouch it fires at once, otherwise it waits for release.
				if (m_exitRequest)
					m_nextState = state.kstate_disappear;
				else if(point_is_in&&touched&&!m_wastouched)
				{
					if (m_triggerOnTouch)
					{
						punched = true;
						if (m_multiPress)
							m_nextState = state.kstate_active;
						else
							m_nextState = state.kstate_wait;
					}
					else
					{
						m_buttonPressed = true;
						m_nextState = state.kstate_pressed;
					}
				}
				break;

			case state.kstate_pressed:
				// While the pointer is held, the pressed look follows whether it is still inside
				// the button.
				if (touched)
				{
					if (point_is_in)
						m_buttonPressed = true;
					else
						m_buttonPressed = false;
				}
				
				// On release the button fires only if the pointer is still inside, and releasing
				// outside cancels. Multi-press buttons return to active, others wait until asked
				// to exit.
				if (justTouched)
				{
					if (point_is_in)
					{
						punched = true;
						if (m_multiPress)
							m_nextState = state.kstate_active;
						else
							m_nextState = state.kstate_wait;
					}
					else
						m_nextState = state.kstate_active;
					m_buttonPressed = false;
				}
				break;

			case state.kstate_pop_back:
				m_buttonPressed = false;
				if (m_stateTimer > 0.15f)
				{
					punched = true;
					if (m_multiPress)
						m_nextState = state.kstate_active;
					else
						m_nextState = state.kstate_wait;
				}
				break;

			case state.kstate_wait:
				if (m_exitRequest)
					m_nextState = state.kstate_disappear;
				break;

			case state.kstate_disappear:
				// Fades out at twice the fade-in rate, taking about 1/6 s from full.
				m_alpha-= timeDelta*6.0f;		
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

		m_wastouched = touched;
		// True only on the frame the button fired.
		return punched;
	}

	public void OnGUI() {
		// OnGUI also runs for layout and input events; drawing happens only on the Repaint event.
		if (!Event.current.type.Equals(EventType.Repaint))
		{
			return;
		}
		if (!m_alive)
			return;
	
		Texture tex = m_unpressedTexture;
		float alpha = 1.0f;
		int pressedOffset = 0;
		if (m_buttonPressed)
		{
			pressedOffset = m_pressedOffset;
			alpha = 0.6f;
		}

		float clampedAlpha = Mathf.Clamp(m_alpha,0.0f,1.0f);
		// Size grows with the fade, so the button scales up from nothing as it appears. Colour
		// alpha is the square of the fade, which keeps it fainter early on.
		float sc = clampedAlpha * m_scale;
		if (m_shadowTexture)
		{
			GUI.color = new Color(1,1,1,clampedAlpha*clampedAlpha*m_dropShadowAlpha);
		
			int drawX = m_positionX - (int)(m_shadowTexture.width*sc)/2;
			int drawY = m_positionY + m_dropShadowDistance -(int)(m_shadowTexture.height*sc)/2;
			GUI.DrawTexture (new Rect(drawX,drawY,(int)(m_shadowTexture.width*sc),(int)(m_shadowTexture.height*sc)),m_shadowTexture,ScaleMode.ScaleToFit,true,0.0f);
		}

		// While held down the button is tinted to 60% grey and shifted down by the pressed offset;
		// the shadow is not shifted.
		GUI.color = new Color(alpha,alpha,alpha,clampedAlpha*clampedAlpha);
		
		if (tex)
		{
			int drawX = m_positionX - (int)(tex.width*sc)/2;
			int drawY = m_positionY -(int)(tex.height*sc)/2;
			GUI.DrawTexture (new Rect(drawX,drawY+pressedOffset,(int)(tex.width*sc),(int)(tex.height*sc)),tex,ScaleMode.ScaleToFit,true,0.0f);
		}
	}

	bool isPointInButton(Vector3 point)
	{
		
		Texture t = m_unpressedTexture;
		
		// Input.mousePosition measures y from the bottom of the screen, while the position here is
		// in GUI coordinates from the top, so the box is flipped with Screen.height. With a 100x50
		// texture, scale 1, hit scales 1.1 and 2, centre (200,100) and height 600, x runs 145 to
		// 255 and y 450 to 550. The box ignores the fade scaling.
		int minX = m_positionX - (int)(t.width*m_scale*m_hitScaleX*0.5f);
		int maxX = minX + (int)(t.width*m_scale*m_hitScaleX);
		int maxY = Screen.height - (int)(m_positionY - t.height*m_scale*m_hitScaleY*0.5f);
		int minY = maxY - (int)(t.height*m_scale*m_hitScaleY);
		
		if(point.x>=minX && point.x <= maxX && point.y >= minY && point.y <= maxY)
		{
			return true;
		}
		return false;
	}

	public void SetSpawnDelay(float delay)
	{
		m_spawnDelay = delay;
	}
}
