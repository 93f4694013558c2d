/*
 * Holds controller state in static fields shared across the game. Reset sets all eight pressed and
 * down flags to false and leaves the stick axes and trigger values as they were.
 */
using UnityEngine;

public static class OuyaControls
{
	public static bool m_OPressed = false; 
	public static bool m_UPressed = false;	
	public static bool m_YPressed = false;
	public static bool m_APressed = false;
	
	public static bool m_ODown = false; 
	public static bool m_UDown = false;	
	public static bool m_YDown = false;
	public static bool m_ADown = false;
	
	public static float m_leftStickX;
	public static float m_leftStickY;
	public static float m_rightTrigger;
	
	public static void Reset()
	{
		m_OPressed = false; 
		m_UPressed = false;	
		m_YPressed = false;
		m_APressed = false;
		
		m_ODown = false; 
		m_UDown = false;	
		m_YDown = false;
		m_ADown = false;
	}
	
	public static void Update( float axisLSX, float axisLSY, float rightTrigger, 
							   bool OButtonState, bool UButtonState, bool YButtonState, bool AButtonState )
	{
	}


}
