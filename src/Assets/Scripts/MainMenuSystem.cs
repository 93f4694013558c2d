/*
 * Owns all menus and runs them as a state machine. Start creates and initialises each menu, then
 * picks the first one from SuperCore flags. Update feeds each menu a real-time delta and switches
 * menus when a menu's Update returns a different one. OnGUI draws the current menu on Repaint
 * events only. Activate and Deactivate pause both the updating and the drawing.
 */
using UnityEngine;

#region MainMenuSystem
public class MainMenuSystem: MonoBehaviour
{
	#region Members
	// Attached to script
	
	bool m_active;
	/// <summary>
	/// While positive, Update skips menu work and counts it down. Start sets it to zero.
	/// </summary>
	float m_delay;
	
	/// <summary>
	/// Real time from the previous Update. It advances even while paused, so resuming does not
	/// produce one large delta.
	/// </summary>
	float m_lastTime;

	public Texture g_unpressedNextTexture;
	public Texture g_unpressedPreviousTexture;
	public Texture g_unpressedStartTexture;
	public Texture g_unpressedSelectTexture;
	public Texture g_unpressedResetTexture;
	public Texture g_unpressedOnTexture;
	public Texture g_unpressedOffTexture;
	public Texture g_unpressedBackTexture;
	public Texture g_unpressedCreditsTexture;
	public Texture g_unpressedStatsTexture;
	public Texture g_unpressedPlayTexture;
	public Texture g_unpressedPreviewTexture;
	public Texture g_unpressedHowToPlayTexture;		
	public Texture g_unpressedShopTexture;	
	public Texture g_unpressedOptionsTexture;
	public Texture g_unpressedGameCenterTexture;
	public Texture g_gameCenterShadowTexture;
	
	public Texture g_activeCompleteTexture;
	public Texture g_inactiveCompleteTexture;	

	public Texture g_activePerfectTexture;
	public Texture g_inactivePerfectTexture;	

	public Texture g_activeFastTexture;
	public Texture g_inactiveFastTexture;	
	
	public Texture g_starTexture;
	public Texture g_starMissingTexture;

	public Texture g_dropShadow512x128;
	public Texture g_dropShadow256x128;
	public Texture g_dropShadow512x256;

	public Texture g_blankTexture;
	
	public Material g_lockedChopperMaterial;
	
	BaseMenu g_mainMenu;
	BaseMenu g_worldSelectMenu;
	BaseMenu g_difficultySelectMenu;
	BaseMenu g_levelSelectMenu;
	BaseMenu g_chopperSelectMenu;
	BaseMenu g_optionsMenu;
	BaseMenu g_resetMenu;
	BaseMenu g_statsMenu;
	BaseMenu g_shopMenu;
	#endregion

	BaseMenu m_currentMenu;
	BaseMenu m_nextMenu;
	#region Methods
	
	public BaseMenu getMainMenu() { return g_mainMenu; }
	public BaseMenu getWorldSelectMenu() { return g_worldSelectMenu; }
	public BaseMenu getDifficultySelectMenu() { return g_difficultySelectMenu; }
	public BaseMenu getLevelSelectMenu() { return g_levelSelectMenu; }
	public BaseMenu getChopperSelectMenu() { return g_chopperSelectMenu; }
	public BaseMenu getShopMenu() { return g_shopMenu; }
	public BaseMenu getOptionsMenu() { return g_optionsMenu; }	
	public BaseMenu getResetMenu() { return g_resetMenu; }
	public BaseMenu getStatsMenu() { return g_statsMenu; }
	
	static MainMenuSystem instance;
	/// <summary>
	/// Creates a new GameObject with this component if none is registered yet. Start replaces the
	/// registered instance with the scene's own component.
	/// </summary>
	public static MainMenuSystem Instance
	{
		get
		{
			if (instance == null)
				instance = new GameObject ("MainMenuSystem").AddComponent<MainMenuSystem>();
			return instance;
		}
	}
	
	public void OnApplicationQuit()
	{
		// Clears the static reference so it does not outlive the scene on quit.
		instance = null;
	}

	// System Methods
	
	// Use this for initialization
	void Start ()
	{
		LevelHandler.poke();
		
		m_active = true;
		instance = this;
		g_mainMenu = new MainMenu();
		g_worldSelectMenu = new WorldSelectMenu();
		g_difficultySelectMenu = new DifficultySelectMenu();
		g_levelSelectMenu = new LevelSelectMenu();
		g_chopperSelectMenu = new ChopperSelectMenu();
		g_shopMenu = new ShopMenu();
		g_optionsMenu = new OptionsMenu();
		g_resetMenu = new ResetMenu();
		g_statsMenu = new StatsMenu();
				
		g_mainMenu.Initialise();
		g_worldSelectMenu.Initialise();
		g_difficultySelectMenu.Initialise();
		g_levelSelectMenu.Initialise();
		g_chopperSelectMenu.Initialise();
		g_shopMenu.Initialise();		
		g_optionsMenu.Initialise();
		g_resetMenu.Initialise();
		g_statsMenu.Initialise();
	
		m_currentMenu = null;		

		// First entry takes precedence over a main-menu request, which takes precedence over an
		// options request. With none of these flags set, the level-select menu opens.
		if (SuperCore.instance().isFirstEntry())
		{
			m_nextMenu = g_mainMenu;
			SuperCore.instance().notifyFirstEntry();
		}
		else if (SuperCore.instance().isMainMenuRequired())
		{
			m_nextMenu = g_mainMenu;
			SuperCore.instance().notifyReturnToMainMenu();
		}
		else if (SuperCore.instance().isOptionsMenuRequired())
		{
			m_nextMenu = g_optionsMenu;
			SuperCore.instance().notifyReturnToOptionsMenu();
		}
		else
		{
			m_nextMenu = g_levelSelectMenu;
		}
		
		m_delay = 0f;	
		m_lastTime = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update ()
	{	
		// Uses realtimeSinceStartup, so menu timing ignores Time.timeScale.
		float time = Time.realtimeSinceStartup;
		float timeDelta = time - m_lastTime;
		m_lastTime = time;
			
		if (m_active == true)
		{			
			if (m_delay > 0f)
			{
				m_delay -= timeDelta;
				return;
			}
						
			// A menu returned from Update becomes current on the next frame: the old menu gets
			// Exit, then the new one gets Enter. If a menu returns null, updating and drawing
			// stop.
			if (m_currentMenu != m_nextMenu)
			{
				if (m_currentMenu != null)
					m_currentMenu.Exit();
				
				m_currentMenu = m_nextMenu;
				
				if (m_currentMenu != null)
					m_currentMenu.Enter();
			}
					
			if (m_currentMenu != null)
				m_nextMenu = m_currentMenu.Update(timeDelta);
		}
		
	}

	void OnGUI ()
	{	
		// Draw runs once per frame on Repaint, not on Layout or input events.
		if (Event.current.type.Equals(EventType.Repaint) == false)
			return;
		
		if (m_active == true)
		{
			if (m_currentMenu != null)
				m_currentMenu.Draw();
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
	#endregion
}
#endregion
