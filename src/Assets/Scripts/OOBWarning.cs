/*
 * Draws a warning texture centred at the top of the screen while GameMonitorScript reports an
 * out-of-bounds warning. It needs both the activate flag and a texture to be set.
 */
using UnityEngine;

#region OOBWarning
public class OOBWarning : MonoBehaviour
{
	#region Members
	bool m_active;
	
 	public Texture m_warningTexture;

	GameMonitorScript m_gameMonitorScript;
 	#endregion
	
	//--------------------------------------
	#region Methods
	
	// MonoBehaviour Methods
	
	void Start ()
	{
		ScreenHandler.poke();
		// Needs an object named GameMonitor with this component. OnGUI dereferences the result
		// without checking it.
		m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;
		m_active = true;
	}
	
	void Update ()
	{
	}

	void OnGUI ()
	{
		// Drawing happens only on Repaint events, once per frame.
		if (Event.current.type.Equals(EventType.Repaint) == false)
			return;
		
		if (m_active == true && 
			m_gameMonitorScript.isOutOfBoundsWarning() == true &&
			m_warningTexture != null)
		{
			float scale = ScreenHandler.getScale();
					
			float buttonSpace = 10f*scale;
			
 			int iconWidth =  (int) (m_warningTexture.width * scale);
			int iconHeight = (int) (m_warningTexture.height * scale);

			GUI.color = new Color(1,1,1,1); 			
			
			// The icon is centred horizontally and sits 10 scaled pixels below the top edge.
			float x = ScreenHandler.getScreenWidth()/2 - iconWidth/2;
			float y = buttonSpace;
			
			GUI.DrawTexture(new Rect(x, y, iconWidth, iconHeight), m_warningTexture, ScaleMode.ScaleToFit, true, 0);
		}		
	}
	
	public void activate()
	{
		m_active = true;
	}
	
	public void deactivate()
	{
		m_active = false;
	}
	 
	#endregion
}
#endregion
