/*
 * Turns polled input into one-frame touched and released edges through a small state machine; the
 * left mouse button, any key, or the "Power" axis above 0.5 counts as pressed. update must run
 * once per frame: it clears the edge flags, then acts on the state chosen by the previous call, so
 * each state change takes effect one update later. After construction both states are kStateNull,
 * which reports nothing until reset sets the next state to wait for all input to be released.
 */
using UnityEngine;

public class SimpleTouchMonitor
{
	public enum SimpleTouchMonitorState
	{
		kStateNull,
		/// <summary>
		/// Waiting for no input first keeps a press that is still held when reset runs from
		/// counting as a new touch.
		/// </summary>
		kStateWaitingForZero,
		kStateZero,
		kStatePressed
	}
	
	SimpleTouchMonitorState m_currentState;
	SimpleTouchMonitorState m_nextState;
		
	bool m_touched;
	bool m_released;
	
	public SimpleTouchMonitor()
	{
		m_currentState = SimpleTouchMonitorState.kStateNull;
		m_nextState = SimpleTouchMonitorState.kStateNull;
		
		m_touched = false;
		m_released = false;
		m_anyTouch = false;
	}
	
	public bool wasTouched() 
	{
		return m_touched;
	}
	
	bool m_anyTouch;
	
	public bool anyTouch()
	{
		return m_anyTouch;
	}
	
	public bool wasReleased()
	{
		return m_released;
	}
	
	public void reset()
	{
		m_currentState = SimpleTouchMonitorState.kStateNull;
		m_nextState = SimpleTouchMonitorState.kStateWaitingForZero;
		m_touched = false;
		m_released = false;
		m_anyTouch = false;
	}
	
	public void update()
	{
		bool buttonPressed = false;
		bool anyButtonPressed = false;
		
		m_touched = false;
		m_released = false;
		m_anyTouch = false;
		
		// poll for screen input
		if(Input.GetMouseButton(0))
		{
			buttonPressed = true;
			anyButtonPressed = true;
		}
		// poll for keyboard input
		else if(Input.anyKey == true)
		{	
			buttonPressed = true;
			anyButtonPressed = true;		
		}
		else if(Input.GetAxis("Power") > 0.5f)
		{
			buttonPressed = true;
			anyButtonPressed = true;
		}
		
		// update the current state if it wants to change
		if(m_currentState != m_nextState)
		{
			m_currentState = m_nextState;
		}
		
		switch(m_currentState)
		{
		case SimpleTouchMonitorState.kStateWaitingForZero:
			if(buttonPressed == false)
			{
				m_nextState = SimpleTouchMonitorState.kStateZero;
			}
			break;
		case SimpleTouchMonitorState.kStateZero:
			if(buttonPressed == true)
			{
				m_touched = true;
				m_nextState = SimpleTouchMonitorState.kStatePressed;
			}
			if(anyButtonPressed == true)
			{
				// Because anyButtonPressed is set exactly when buttonPressed is, anyTouch mirrors
				// wasTouched in this state.
				m_anyTouch = true;
			}
			break;
		case SimpleTouchMonitorState.kStatePressed:
			if(buttonPressed == false)
			{
				m_released = true;
				m_nextState = SimpleTouchMonitorState.kStateZero;
			}
			break;
		}
	}
}
