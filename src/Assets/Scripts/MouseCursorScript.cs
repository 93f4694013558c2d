/*
 * Hides the cursor when the mouse has stayed still for a second and shows it again on movement or
 * a left click. The caller must invoke Update every frame, and it keeps the last position and time
 * in static fields between calls.
 */
using UnityEngine;

public static class MouseCursorScript 
{	
	private static float m_timer;
	private static float m_lastTime;
	private static bool m_first = true;
	
	private static int m_x = 1000000;
	private static int m_y = 1000000;
	
	public static void Update()
	{
		Vector3 mp = Input.mousePosition;
		
		int tx = (int) mp.x;
		int ty = (int) mp.y;
		
		bool trigger = false;
		
		// The first call only records the position; trigger stays false, so the cursor starts
		// hidden.
		if (m_first == true)
		{
			m_x = tx;
			m_y = ty;
			
			m_timer = 0.0f;
			m_first = false;
		}
		else
		{	
			float timeNow = Time.realtimeSinceStartup;
			
			float timeDelta = timeNow - m_lastTime;
			
			 
			if (m_x != tx ||
				m_y != ty ||
				Input.GetMouseButtonDown(0) == true)
			{
				m_timer = 0.0f;
			}	
			else
			{
				m_timer += timeDelta; 
			}
				
			// The cursor is visible only while under a second has passed since the last movement
			// or click.
			trigger = (m_timer < 1.0f);
	
			m_x = tx;
			m_y = ty;
		}
			
		if (Screen.showCursor != trigger)
			Screen.showCursor = trigger;

	   	m_lastTime = 	Time.realtimeSinceStartup;
	}
}
