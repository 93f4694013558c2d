using UnityEngine;

//This script controls all input to the helicopter - including
//power, direction, hook release and targetting
public class SuperHeliControllerScript : MonoBehaviour
{
	//Where the controller is currently pushed
	private float m_power;
	private float m_X;
	private float m_Y;

	//Whether or not any control has actually happened
	//Time on the board cannot be started until control
	//has been seized
	private bool m_directionSet;

	//Textures for the dynamic GUI
	public Texture	m_virtualJoystickBG;
	public Texture	m_virtualPowerButtonTexture;
	public Texture	m_virtualJoystickTexture;

	private float 	m_virtualJoystickBGSize;
	private float 	m_virtualButtonSize;
	
	//Whether the user controls are visible
	private bool 	m_circlesEnabled;
	
	//Whether the tutorial guide should be shown
	private bool 	m_guideCirclesEnabled;
	//Whether debug info should be shown onscreen
	private bool 	m_drawControllerValues;
	
	private Font 	m_smallText;
	//Time since control was seized
	private float	m_timer;

	//This is toggled when the button press is known nad the GUI can be render next to the button
	public bool		m_targetButtonPressed;
	//Used to collect data durig an update
	private bool	m_targetButtonPressedDuringUpdate;
	//This is toggled when the button press is known nad the GUI can be render next to the button
	public bool		m_hookReleaseButtonPressed;
	//Used to collect data durig an update
	private bool	m_hookReleaseButtonPressedDuringUpdate;

	//Whether or not the fire button is currently being pressed
	public bool		m_fireButtonHeld;
	
	//Whether the helicopter is currently able to fly
	private bool m_active;

	//Keeps track of an accurate time for post pause calculation
	private float m_lastRealTime = -1.0f;

	private void Start()
	{
		m_power = 0;
		m_X = 0;
		m_Y = 0;

		m_directionSet = false;

		m_active = true;

		m_circlesEnabled = false;
		m_guideCirclesEnabled = false;
		
		if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
		{
			m_smallText = (Font)Resources.Load("Fonts/Asap20/Asap20");
		}
		else if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge)
		{
			m_smallText = (Font)Resources.Load("Fonts/Asap40/Asap40");
		}
		else
		{
			m_smallText = (Font)Resources.Load("Fonts/Asap30/Asap30");
		}
	}

	//For a given axis value, remove any possible drift.
	private float Deadzone( float input )
	{
		// Values within ±0.2 read as 0, and the remainder is rescaled to reach ±1. For example,
		// 0.6 becomes (0.6 - 0.2) / 0.8 = 0.5.
		float deadzone = 0.2f;
		float range = 1.0f - deadzone;

		float result = 0.0f;
		if( input > deadzone )
		{
			result = ( input - deadzone ) / range;
		}
		else if( input < -deadzone )
		{
			result = ( input + deadzone ) / range;
		}

		result = Mathf.Clamp( result, -1.0f, 1.0f );
		return result;
	}

	private void Update()
	{
		float realTime = Time.realtimeSinceStartup;
		// The first Update only starts the clock. Real time is used so the timer keeps counting
		// while the game's timeScale is 0.
		if( m_lastRealTime < 0.0f )
		{
			m_timer = 0.0f;
		}
		else
		{
			m_timer += realTime - m_lastRealTime;
		}

		m_lastRealTime = realTime;

		// While inactive, the last values read are kept rather than zeroed.
		if(m_active)
		{
			m_Y = Input.GetAxis("Up-Down");
			m_X = Input.GetAxis("Left-Right");
			m_power = Input.GetAxis("Power");
			
			// Power uses the magnitude of the axis, so either direction gives thrust.
			m_power = Mathf.Abs(m_power);
			if(m_power < 0)
			{
				m_power = 0;
			}
			
			// Digital buttons override the analog axes. With both held, right wins over left and
			// down wins over up.
			if(Input.GetButton("DigitalPower"))
			{
				m_power = 1;
			}
			if(Input.GetButton("DigitalLeft"))
			{
				m_X = -1;
			}
			if(Input.GetButton("DigitalRight"))
			{
				m_X = 1;	
			}
			if(Input.GetButton("DigitalUp"))
			{
				m_Y = 1;
			}
			if(Input.GetButton("DigitalDown"))
			{
				m_Y = -1;	
			}
			
			
			
			Vector2 tempVect = new Vector2(m_X, m_Y);
			// Any input above 0.01 latches m_directionSet, and nothing in this class clears it.
			if(tempVect.magnitude > 0.01f)
			{
				m_directionSet = true;	
			}
			
			// Digital diagonals such as (1, 1) have a magnitude of about 1.41. Normalising caps
			// them at 1 while leaving analog input inside the circle unchanged.
			if(tempVect.magnitude > 1)
			{
				tempVect.Normalize();
				
				m_X = tempVect.x;
				m_Y = tempVect.y;
			}
			
			if(Input.GetButtonDown("Target") )
			{					
				// Presses are collected in Update and handed over in FixedUpdate, so code running
				// in the physics step still sees a press that lasts only one frame.
				m_targetButtonPressedDuringUpdate = true;
				TargetSystemScript.m_instance.m_targetButtonPressed = true;
			}	
			
			if( Input.GetButtonDown("Target") )	//Active button on hook
			{		
				m_hookReleaseButtonPressedDuringUpdate = true;
			}				

			if(Input.GetButton("Fire") )  // Hold button down to keep firing.
			{
				m_fireButtonHeld = true;
			}
			else
			{
				m_fireButtonHeld = false;
			}
		}
	}


	private void FixedUpdate()
	{
		// Each published flag lasts from one FixedUpdate to the next. When several steps run in
		// one frame, only the first step sees the press.
		m_targetButtonPressed = m_targetButtonPressedDuringUpdate;
		m_targetButtonPressedDuringUpdate = false;
		m_hookReleaseButtonPressed = m_hookReleaseButtonPressedDuringUpdate;
		m_hookReleaseButtonPressedDuringUpdate = false;
	}

	//External code queries the status of the virt controls
	public float getPower()
	{
		return m_power;
	}
	
	public float getX()
	{
		return m_X;
	}
	
	public float getY()
	{
		return m_Y;
	}
	
	public bool getHookRelease()
	{
		return m_hookReleaseButtonPressed;
	}

	public bool isDirectionSet()
	{
		return m_directionSet;
	}

	//Public interface to the class. Activate 
	public void activate()
	{
		m_active = true;
	}
	
	//Public interface to the class. Deactivate 
	public void deactivate()
	{
		m_active = false;
	}

	public void enableCircles()
	{
		m_circlesEnabled = true;
	}
	
	public void disableCircles()
	{
		m_circlesEnabled = false;
	}
	
	public void enableGuideCircles()
	{
		m_guideCirclesEnabled = true;
	}
	
	public void disableGuideCircles()
	{
		m_guideCirclesEnabled = false;
	}
}
