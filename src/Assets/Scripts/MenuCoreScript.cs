using UnityEngine;

#region MenuCoreScript
public class MenuCoreScript : MonoBehaviour
{
	// MonoBehaviour Methods
	
	void Start ()
	{
		// Set up this device
		
		ScreenHandler.poke();
		
		// Time.timeScale persists across scene loads, so it is restored here.
		Time.timeScale = 1.0f; 	
	}
	
	// Update is called once per frame
	
	void Update ()
	{		
		// Test  for timeout of mouse for cursor
		
		MouseCursorScript.Update();
	}

}
#endregion
