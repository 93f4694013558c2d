/*
 * Builds the four results menus when the scene starts but leaves the menu loop idle and inactive.
 * It stays so until Activate is called at the end of the level. Activate then picks the first menu
 * from how the level ended and what SuperCore says the last run earned. The getters hand the
 * inspector timings and menus to the rest of the game.
 */
using UnityEngine;

#region ResultsMenuSystem
public class ResultsMenuSystem: LevelMenuSystem<ResultsMenuSystem>
{
	#region Members
	// Attached to script
	
	public Texture g_nextLVLUnpressedTexture;
	public Texture g_coolUnpressedTexture;
	public Texture g_labelRestartTexture;
	public Texture g_labelExitUnpressedTexture;
	
	public Texture g_activeCompleteTexture;
	public Texture g_activePerfectTexture;
	public Texture g_activeFastTexture;
	
	public Texture g_starTexture;
	public Texture g_starMissingTexture;

	public Texture g_dropShadow512x128;

	public Texture g_blankTexture;
	
	// Plays the award sting (AudioSource)
	public GameObject g_awardStingGO;
	
	public AnimationCurve m_starAppearCurve;
	public AnimationCurve m_starAppearAlphaCurve;
	public AnimationCurve m_titleAppearCurve;
	
	// Each results section slides in, stays, then slides out
	public float m_resultsSectionTransitionDuration = 0.5f;
	public float m_resultsSectionActiveDuration = 2.5f;
	
	BaseMenu g_resultsMenu;
	BaseMenu g_resultsLevelStarMenu;
	BaseMenu g_resultsStarMenu;
	BaseMenu g_resultsFastStarMenu;
	
	GameMonitorScript m_gameMonitorScript;
	#endregion

	#region Methods
	
	public BaseMenu getResultsMenu() { return g_resultsMenu; }
	/// <summary>
	/// This returns the star menu under this name. The fast star menu has no getter.
	/// </summary>
	public BaseMenu getResultsPerfectStarMenu() { return g_resultsStarMenu; }
	
	public float getResultsSectionTransitionDuration() { return m_resultsSectionTransitionDuration; }
	public float getResultsSectionActiveDuration() { return m_resultsSectionActiveDuration; }
	
	// Use this for initialization
	void Start ()
	{
		// Activate reads this, so Activate only works after Start has run.
		m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;
		
		g_resultsMenu = new ResultsMenu();
		g_resultsLevelStarMenu = new ResultsLevelStarMenu();
		g_resultsStarMenu = new ResultsStarMenu();
		g_resultsFastStarMenu = new ResultsFastStarMenu();
				
		g_resultsMenu.Initialise();
		g_resultsLevelStarMenu.Initialise();
		g_resultsStarMenu.Initialise();
		g_resultsFastStarMenu.Initialise();
	
		// Idle until the level is over
		startMenu(null, false);
	}
	
	/// <summary>
	/// Only m_nextMenu is set here. On the next real-time Update the loop exits the current menu,
	/// which is null the first time, and enters the chosen one.
	/// </summary>
	public override void Activate()
	{
		base.Activate();
		
		// Newly won stars are awarded before the results
		if (m_gameMonitorScript.isDead() || m_gameMonitorScript.isOutOfBounds())
		{
			m_nextMenu = g_resultsMenu;
		}
		else if (SuperCore.instance().didLastEarnCompleteStar())
		{
			m_nextMenu = g_resultsLevelStarMenu;
		}
		else if (SuperCore.instance().didLastEarnFastStar() && !SuperCore.instance().didLastEarnPerfectStar())
		{
			m_nextMenu = g_resultsFastStarMenu;
		}
		else if (SuperCore.instance().didLastEarnStars())
		{
			m_nextMenu = g_resultsStarMenu;
		}
		else
		{
			// This is reached when the level ended without death or going out of bounds and no
			// stars were newly won.
			m_nextMenu = g_resultsMenu;
		}
	}
	#endregion
}
#endregion
