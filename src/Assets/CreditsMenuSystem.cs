using UnityEngine;

/// <summary>
/// Runs one menu at a time and swaps them on its own timing. Timing uses Time.realtimeSinceStartup,
/// so it is unaffected by Time.timeScale.
/// </summary>
public class CreditsMenuSystem : MonoBehaviour 
{
	private bool m_active;
	
	private float m_delay;
	private float m_lastTime;
	
	//Public
	public Texture g_unpressedBackTexture;
	
	public Texture g_unpressedLinkTexture;
	public Texture g_unpressedTwitterTexture;
	
	public Texture g_dropShadow512x128;
	public Texture g_dropShadow256x128;
	public Texture g_dropShadowTwitter;
	public Texture g_blankTexture;
	public Texture g_VelsaNorTexture;
	public Texture g_mivoNorTexture;
	
	private BaseMenu g_creditsMenu;
	
	private BaseMenu m_currentMenu;
	private BaseMenu m_nextMenu;
	
	//General
	public BaseMenu getCreditsMenu()
	{
		return g_creditsMenu;
	}
		
	//Singleton
	private static CreditsMenuSystem instance;

	public static CreditsMenuSystem Instance
	{
		get
		{
			return instance;
		}
	}

	//Application.Quit() does not issue a Destroy(); therefore we won't receive a call to OnDestroy(), and we won't be able to set instance to null.
	//This isn't an issue as we're quitting anyway. We do have instances where we call Application.LoadLevel(). In this case you just need to check
	//for exceptions involving the instance variable.
	public void OnApplicationQuit()
	{
		instance = null;
	}
	
	

	// Use this for initialization
	void Start() 
	{
		LevelHandler.poke();
		
		m_active = true;
		
		// Instance stays null until this Start has run, so anything that reads it earlier gets
		// null.
		instance = this;
		
		g_creditsMenu = new CreditsMenu();
		g_creditsMenu.Initialise();
		
		m_currentMenu = null;
		// The current menu starts null so that the first active Update sees a mismatch and calls
		// Enter on the credits menu. No Exit is called, because there is nothing to exit.
		m_nextMenu = g_creditsMenu;
		
		m_delay = 0.0f;
		// This seeds the clock so that the first frame's delta is one frame long, not the whole
		// time since startup.
		m_lastTime = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update()
	{
		//Use real time
		float currentTime = Time.realtimeSinceStartup;
		
		float timeDelta = currentTime - m_lastTime;
		m_lastTime = currentTime;
		
		if(m_active)
		{
			// While a delay is pending, nothing switches or updates. The delay counts down in real
			// seconds and may end slightly below zero.
			if(m_delay > 0.0f)
			{
				m_delay -= timeDelta;
			}
			else
			{
				//See if we need to transition
				if(m_currentMenu != m_nextMenu)
				{
					if(m_currentMenu != null)
					{
						m_currentMenu.Exit();
					}
					m_currentMenu = m_nextMenu;
					if(m_currentMenu != null)
					{
						m_currentMenu.Enter();
					}
				}
			
			
				//Update current menu
				if(m_currentMenu != null)
				{
					// Returning the same menu stays put. Returning another menu switches on the
					// next frame. Returning null leaves no menu current.
					m_nextMenu = m_currentMenu.Update(timeDelta);
				}
			}
		}
	}
	
	void OnGUI()
	{
		//Only draw on 'paint' events
		if(!Event.current.type.Equals(EventType.Repaint))
		{
			// OnGUI fires for several event types per frame, so drawing only on Repaint keeps it
			// to one draw per frame.
			return;
		}
		
	    //Draw current menu
		if(m_active && m_currentMenu != null)
		{
			m_currentMenu.Draw();
		}
	}
	
	//Called when we want to init the menu
	public void Activate()
	{
		m_active = true;
	}
	
	//Called when we want to deactivate the menu
	public void Deactivate()
	{
		m_active = false;
	}
}
