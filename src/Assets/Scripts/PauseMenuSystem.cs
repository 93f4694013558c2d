/*
 * Builds the level's three pause menus when the scene starts and starts the shared menu loop
 * active. The first menu is the preview menu in preview mode and the pause menu otherwise.
 */
using UnityEngine;

#region PauseMenuSystem
public class PauseMenuSystem: LevelMenuSystem<PauseMenuSystem>
{
	#region Members
	// Attached to script
	
	public Texture g_pauseUnpressedTexture;
	public Texture g_resumeUnpressedTexture;
	public Texture g_restartUnpressedTexture;
	public Texture g_exitUnpressedTexture;
	public Texture g_playUnpressedTexture;

	public Texture g_dropShadow512x128;
	public Texture g_dropShadow128x128;

	public Texture g_blankTexture;
	
	BaseMenu g_pauseMenu;
	BaseMenu g_pauseMainMenu;
	BaseMenu g_pausePreviewMenu;
	#endregion

	#region Methods
	
	/// <summary>
	/// These give the pause and main menus to code that switches menus. The preview menu has no
	/// getter and is reached only as the first menu.
	/// </summary>
	public BaseMenu getPauseMenu() { return g_pauseMenu; }
	public BaseMenu getMainMenu() { return g_pauseMainMenu; }
	
	// Use this for initialization
	void Start ()
	{
		g_pauseMenu = new PauseMenu();
		g_pauseMainMenu = new PauseMainMenu();
		g_pausePreviewMenu = new PausePreviewMenu();
				
		// Each menu is initialised before startMenu, and the menu loop enters the first menu on
		// its next Update.
		g_pauseMenu.Initialise();
		g_pauseMainMenu.Initialise();
		g_pausePreviewMenu.Initialise();

		// Preview mode shows the level preview, play mode the pause button
		if (SuperCore.instance().isPreviewMode())
		{
			startMenu(g_pausePreviewMenu, true);
		}
		else
		{
			startMenu(g_pauseMenu, true);
		}
	}
	#endregion
}
#endregion
