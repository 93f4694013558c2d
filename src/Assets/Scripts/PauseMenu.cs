/*
 * Runs the in-game overlay with pause and restart buttons in the top-left corner. Update checks
 * inputs in a fixed order: a system pause flagged by the GameMonitor, then keys, then the buttons.
 * Pausing notifies the monitor, sets the PauseMenuSystem main menu as the return target and starts
 * the exit transition. When the first listed button goes inactive, that menu is returned. Restart
 * from the R key or the "Restart" input also exits this menu, while the restart button only
 * notifies the monitor.
 */
using UnityEngine;
using System.Collections.Generic;

public class PauseMenu : BaseMenu
{
	// Buttons.
	private Texture m_pauseUnpressedTexture;
	private Texture m_pausePressedTexture;
	private Texture m_dropShadow512x128;	
	private Texture m_dropShadow128x128;

	// Buttons.
	private dalberenButton m_pauseButton;
	private dalberenButton m_restartButton;
	private List<dalberenButton> m_buttons;
	
	// State.
	private bool m_active;
	private BaseMenu m_returnMenu;
	private GameMonitorScript m_gameMonitorScript;

	//===========================================================
	// PauseMenu.Initialise
	//	Initialisation for the pause menu.
	//===========================================================
	public override void Initialise()
	{
		ScreenHandler.poke();

		m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;

		// Setup textures.
		m_pauseUnpressedTexture = PauseMenuSystem.Instance.g_pauseUnpressedTexture;
		m_dropShadow512x128 = PauseMenuSystem.Instance.g_dropShadow512x128;
		m_dropShadow128x128 = PauseMenuSystem.Instance.g_dropShadow128x128;
		
		// Setup buttons.
		m_buttons = new List<dalberenButton>();
		float scale = ScreenHandler.getScale();
		// The margin is 10 pixels at scale 1, much tighter than on the full-screen menus.
		int elementHeight = (int)(10f * scale);
		int shadowSize = (int)(16f * scale);
		int shadowOffset = (int)(8f * scale);
		float shadowAlpha = 0.3f;
		
		int scaledButtonWidth = (int)(m_pauseUnpressedTexture.width * scale);
		int scaledButtonHeight = (int)(m_pauseUnpressedTexture.height * scale);
		
		// The pause button is centred half its size plus one margin from the top-left corner. A
		// 128-pixel texture at scale 1 gives 74, 74.
		int buttonX1 = (scaledButtonWidth / 2) + elementHeight;
		int buttonY1 = (scaledButtonHeight / 2) + elementHeight;
		
		// Pause button.
		m_pauseButton = new dalberenButton( m_pauseUnpressedTexture,
									   m_dropShadow128x128,
									   buttonX1,
									   buttonY1,
									   shadowSize,
									   shadowAlpha,
									   shadowOffset );
		m_buttons.Add(m_pauseButton);
		m_pauseButton.m_scale = scale;
		m_pauseButton.m_hitScaleX = 1.1f;
		m_pauseButton.m_hitScaleY = 2.0f;

		int buttonWidth2 = (int)(PauseMenuSystem.Instance.g_restartUnpressedTexture.width * scale);
		int buttonHeight2 = (int)(PauseMenuSystem.Instance.g_restartUnpressedTexture.height * scale);
		
		// Restart sits right of pause with one margin between them. For a 512-wide restart texture
		// at scale 1, x = 20 + 128 + 256 = 404. Its top edge lines up with pause, one margin down.
		int buttonX2 = 2 * elementHeight + scaledButtonWidth + buttonWidth2/2;
		int buttonY2 = buttonHeight2 / 2 + elementHeight;
		
		// Restart button.
		m_restartButton = new dalberenButton( PauseMenuSystem.Instance.g_restartUnpressedTexture,
										 m_dropShadow512x128,
										 buttonX2,
										 buttonY2,
										 shadowSize,
										 shadowAlpha,
										 shadowOffset );
		m_buttons.Add(m_restartButton);
		m_restartButton.m_scale = scale;
		m_restartButton.m_hitScaleX = 1.1f;
		m_restartButton.m_hitScaleY = 2.0f;
	}
	
	//===========================================================
	// PauseMenu.Enter
	//	Recieves notification that this menu has become active.
	//===========================================================
	public override void Enter()
	{
		// Start all transitions.
		foreach( dalberenButton button in m_buttons )
		{
			if( button != null )
				button.Start();
		}
		
		m_returnMenu = null;
		m_active = true;
	}
	
	//===========================================================
	// PauseMenu.Update
	//	Update logic for the pause menu. Note this is part
	//	of the gui loop.
	//===========================================================
	public override BaseMenu Update(float timeDelta)
	{
		BaseMenu returnMenu = this;

		// Active update.
		if( m_active == true )
		{
			bool exitMenu = false;
			bool pressedButton = false;

			// System pause button.
			if( m_gameMonitorScript.isSystemPaused() == true )
			{
				// The system pause flag is cleared before it is handled, so one system pause
				// triggers one switch to the pause main menu.
				m_gameMonitorScript.clearSystemPause();
				
				m_returnMenu = PauseMenuSystem.Instance.getMainMenu();
				m_gameMonitorScript.notifyPause();
				
				pressedButton = true;
				exitMenu = true;
			}
			
			if( pressedButton == false )
			{
				bool keyPressedRestart = false;
				bool keyPressed = false;
				bool keyPressedExit = false;
				
				// Key only.
				keyPressed |= Input.GetKeyDown(KeyCode.P);
				keyPressed |= Input.GetButtonDown("Pause");
				keyPressedRestart |= Input.GetKeyDown(KeyCode.R);
				keyPressedRestart |= Input.GetButtonDown("Restart");
				keyPressedExit |= Input.GetButtonDown("Back");
				keyPressedExit |= Input.GetKeyDown(KeyCode.Escape);
				keyPressedExit |= Input.GetKeyDown(KeyCode.Backspace);
				
				// Restart wins over exit, and exit wins over pause, when keys coincide. Any of
				// them skips the button loop this frame.
				if( keyPressedRestart == true )
				{
					m_gameMonitorScript.notifyRestart();
					
					pressedButton = true;
					exitMenu = true;
				}
				else if( keyPressedExit == true )
				{
					m_gameMonitorScript.notifyExit();
					
					pressedButton = true;
					exitMenu = true;
				}
				else if( keyPressed == true )
				{
					// The pause key does the same as the pause button: it sets the pause main menu
					// as the target and tells the monitor to pause.
					m_returnMenu = PauseMenuSystem.Instance.getMainMenu();
					m_gameMonitorScript.notifyPause();
					
					pressedButton = true;
					exitMenu = true;
				}
			}

			if( pressedButton == false )
			{
				// Update and check buttons.
				foreach( dalberenButton button in m_buttons )
				{
					if( button != null )
					{
						if( button.Update(timeDelta) == true )
						{
							// Handle button press.
							if( button == m_pauseButton )
							{
								// Only the pause button sets exitMenu. The restart branch below
								// notifies the monitor and leaves this menu active.
								m_returnMenu = PauseMenuSystem.Instance.getMainMenu();
								m_gameMonitorScript.notifyPause();
								exitMenu = true;
							}
							
							if( button == m_restartButton )
							{
								m_gameMonitorScript.notifyRestart();
							}
							
							break;
						}
					}
				}
			}
			
			if( exitMenu == true )
			{	
				foreach( dalberenButton button in m_buttons )
				{
					if( button != null )
						button.RequestExit();
				}
				m_active = false;
			}
		}
		else // Transition update.
		{
			// Exit transitions move forward here. Button presses are ignored while they do.
			foreach( dalberenButton button in m_buttons )
			{
				if( button != null )
					button.Update(timeDelta);
			}
			
			// All done.
			if( m_buttons[0].isInactive() == true )
			{
				// The first listed button is pause. Once it reports inactive, the stored menu is
				// handed back.
				returnMenu = m_returnMenu;
			}
		}
		
		return returnMenu;
	}
	
	//===========================================================
	// PauseMenu.Draw
	//	Draw function for the pause menu.
	//===========================================================
	public override void Draw()
	{			
		// Each non-null button draws itself. Draw adds nothing else.
		foreach( dalberenButton button in m_buttons )
		{
			if( button != null )
				button.OnGUI();
		}
	}
}
