/*
 * Turns arrow and WASD keys into the inherited m_X and m_Y steering values on desktop and web
 * platforms; elsewhere this Update leaves them untouched.
 */
using UnityEngine;

public class PlayerBoatControllerScript : BoatControllerScript
{	
	void Start ()
	{
		// Resets the inherited boat state before the first frame.
		reset();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// platform specific buttons

		if(Application.platform == RuntimePlatform.WindowsPlayer || 
		   Application.platform == RuntimePlatform.WindowsEditor ||
		   Application.platform == RuntimePlatform.OSXPlayer ||
		   Application.platform == RuntimePlatform.OSXEditor ||
		   Application.platform == RuntimePlatform.OSXWebPlayer ||
		   Application.platform == RuntimePlatform.WindowsWebPlayer)
		{
			bool up = Input.GetKey (KeyCode.UpArrow);
			bool down = Input.GetKey (KeyCode.DownArrow);
			
			bool left = Input.GetKey (KeyCode.LeftArrow);
			bool right = Input.GetKey (KeyCode.RightArrow);
			
			up |= Input.GetKey (KeyCode.W);
			down |= Input.GetKey (KeyCode.S);
			
			left |= Input.GetKey (KeyCode.A);
			right |= Input.GetKey (KeyCode.D);
			
			// Both or neither key gives 0, so opposing keys cancel; the result is always −1, 0 or
			// 1.
			if ((left && right) || (!left && !right))
			{
				m_X = 0;
			}
			else if (left)
			{
				m_X = -1;
			}
			else if (right)
			{
				m_X = 1;
			}
			
			if ((up && down) || (!up && !down))
			{
				m_Y = 0;
			}
			else if (up)
			{
				m_Y = 1;
			}
			else if (down)
			{
				m_Y = -1;
			}
		}
	}
}
