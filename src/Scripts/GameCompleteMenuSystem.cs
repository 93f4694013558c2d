/*
 * Hosts the game-complete menu. Start registers the static instance, then builds, initialises and
 * queues the menu. Update measures real-time deltas and, while active, runs Exit and Enter on a
 * menu change before letting the current menu choose the next one. OnGUI draws the current menu
 * only on repaint. The menu reads its textures and curves from Instance, so instance must be set
 * before Initialise.
 */
using System;
using UnityEngine;

public class GameCompleteMenuSystem : MonoBehaviour
{
 	private bool                           m_active              = false;
	private float                          m_delay;
	/// <summary>
	/// Real-time stamp, so menu timing ignores Time.timeScale.
	/// </summary>
	private float                          m_lastTime;
	public Texture g_unpressedBackTexture;
	public Texture g_dropShadow512x128;
	public Texture g_dropShadow256x128;
	public Texture g_blankTexture;
	public Texture g_velsanorTexture;
	
 	private BaseMenu 		                g_gameCompleteMenu;
	private BaseMenu 						m_currentMenu;
	private BaseMenu 						m_nextMenu;

	public AnimationCurve g_TitleBounceCurve;
	public AnimationCurve g_appearAlphaCurve;
	
	private static GameCompleteMenuSystem instance;
	
	public BaseMenu getGameCompleteMenu()
	{
		return g_gameCompleteMenu;
	}
	
	public static GameCompleteMenuSystem Instance
	{
		get { return instance; }
	}
	
	public void OnApplicationQuit()
	{
		instance = null;
	}

	void Start ()
	{
		LevelHandler.poke();
 		m_active              = true;
		// Set before Initialise, which reads textures through Instance.
		instance              = this;
		
    	g_gameCompleteMenu    = new GameCompleteMenu();
		
    	g_gameCompleteMenu.Initialise();
    	
		m_currentMenu         = null;
    	m_nextMenu            = g_gameCompleteMenu;   // Start here
		
		m_delay = 0;
		m_lastTime = Time.realtimeSinceStartup;
		
		SuperCore.instance().notifyRequireMainMenu();
	}
	
	void Update ()
	{
		float newTime = Time.realtimeSinceStartup;
		float timeDelta = newTime - m_lastTime;
		m_lastTime = newTime;
				
		if(m_active)
		{
			if(m_delay > 0)
			{
				m_delay -= timeDelta;
			}
			else
			{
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
		
		        if(m_currentMenu != null)
		        {
		            // Null here means the next Update exits the current menu and leaves none
		            // showing.
		            m_nextMenu = m_currentMenu.Update(timeDelta);
		        }
			}
		} 
	}
	
	void OnGUI()
	{
		
		// Drawing only on repaint events draws the menu once per frame instead of once for every
		// layout and input event.
		if(!Event.current.type.Equals(EventType.Repaint))
			return;
		
 		if(m_active)
		{
    		if(m_currentMenu != null)
    		{
        		m_currentMenu.Draw();
    		}
		}
	}
	
	public void Activate()
	{
		m_active = true;
	}
	
	public void Deactivate()
	{
		m_active = false;
	}
}
