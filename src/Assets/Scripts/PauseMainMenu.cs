/*
 * Runs the menu shown while the game is paused. Initialise places resume, restart and exit buttons
 * along the bottom using PauseMenuSystem textures and finds the GameMonitor. Update, polled in the
 * GUI loop, turns keys and button presses into calls on the monitor and starts an exit transition.
 * When the first listed button goes inactive, Update returns m_returnMenu. Only resume sets that
 * to the in-game pause menu; restart and exit leave the null set in Enter.
 */
using UnityEngine;
using System.Collections.Generic;

public class PauseMainMenu : BaseMenu
{
	// Buttons.
	private dalberenButton m_resumeButton;
	private dalberenButton m_restartButton;
	private dalberenButton m_exitButton;
	private List<dalberenButton> m_buttons;
	
	// State.
	private bool m_active;
	private BaseMenu m_returnMenu;
	private GameMonitorScript m_gameMonitorScript;
	private Texture m_dropShadow512x128;

	//===========================================================
	// PauseMainMenu.Initialise
	//	Initialisation for the pauses main menu.
	//===========================================================
	public override void Initialise()
	{
		ScreenHandler.poke();

		float scale = ScreenHandler.getScale();
		// Margin and shadow sizes follow the screen scale. At scale 1, the margin is 64 and the
		// shadow is 16 with an offset of 8.
		int elementHeight = (int)(64f * scale);
		int shadowSize = (int)(16f * scale);
		int shadowOffset = (int)(8f * scale);
		float shadowAlpha = 0.3f;

		m_dropShadow512x128 = PauseMenuSystem.Instance.g_dropShadow512x128;

		m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;
		
		// Setup buttons.
		m_buttons = new List<dalberenButton>();

		// The resume texture's scaled height is used as the row height for all three buttons.
		float buttonHeight = (float)PauseMenuSystem.Instance.g_resumeUnpressedTexture.height;
		buttonHeight *= scale;

		// Resume button.
		m_resumeButton = new dalberenButton( PauseMenuSystem.Instance.g_resumeUnpressedTexture,
												m_dropShadow512x128,
												Screen.width * 3 / 4,
												(int)(ScreenHandler.getScreenHeight()  - buttonHeight * 0.5f - elementHeight),
												shadowSize,
												shadowAlpha,
												shadowOffset );
		// Resume sits at three quarters of the width on the bottom row. At height 720 with
		// 128-pixel buttons at scale 1, y = 720 - 64 - 64 = 592.
		m_buttons.Add(m_resumeButton);
		m_resumeButton.m_triggerOnTouch = true;
		m_resumeButton.m_hitScaleX = 1.1f;
		m_resumeButton.m_hitScaleY = 2.0f;

		// Restart button.
		m_restartButton = new dalberenButton( PauseMenuSystem.Instance.g_restartUnpressedTexture,
										 m_dropShadow512x128,
										 Screen.width * 1 / 4,
										 (int)(ScreenHandler.getScreenHeight() - buttonHeight * 1.5f - elementHeight * 2f),
										 shadowSize,
										 shadowAlpha,
										 shadowOffset );
		// Restart sits at the left quarter one row higher, with a double margin. At the same
		// sizes, y = 720 - 192 - 128 = 400.
		m_buttons.Add(m_restartButton);
		m_restartButton.m_hitScaleX = 1.1f;
		m_restartButton.m_hitScaleY = 2.0f;

		// Exit button.
		m_exitButton = new dalberenButton( PauseMenuSystem.Instance.g_exitUnpressedTexture,
									  m_dropShadow512x128,
									  Screen.width * 1 / 4,
									  (int)(ScreenHandler.getScreenHeight()  - buttonHeight * 0.5f - elementHeight),
									  shadowSize,
									  shadowAlpha,
									  shadowOffset );
		// Exit shares the bottom row with resume, at the left quarter.
		m_buttons.Add(m_exitButton);
		m_exitButton.m_hitScaleX = 1.1f;
		m_exitButton.m_hitScaleY = 2.0f;
		
		// Scale is applied to all three buttons after they are built.
		m_resumeButton.m_scale = scale;
		m_restartButton.m_scale = scale;
		m_exitButton.m_scale = scale;
	}
	
	//===========================================================
	// PauseMainMenu.Enter
	//	Recieves notification that this menu has become active.
	//===========================================================
	public override void Enter()
	{
		foreach( dalberenButton button in m_buttons )
		{
			if( button != null )
				button.Start();
		}
		
		m_returnMenu = null;
		m_active = true;
	}
	
	//===========================================================
	// PauseMainMenu.Update
	//	Update logic for the pause main menu. Note this is part
	//	of the gui loop.
	//===========================================================
	public override BaseMenu Update(float timeDelta)
	{
		// Returning this keeps the pause main menu on screen. Only the transition branch returns
		// anything else.
		BaseMenu returnMenu = this;
		
		// Active update.
		if( m_active == true )
		{
			bool exitMenu = false;
			bool pressedButton = false;

			if( pressedButton == false )
			{
				bool keyPressedRestart = false;
				bool keyPressedResume = false;
				bool keyPressedExit = false;

				// Key only.
				keyPressedResume |= Input.GetKeyDown(KeyCode.P);
				keyPressedResume |= Input.GetButtonDown("Pause");
				keyPressedResume |= Input.GetButtonDown("Proceed");
				keyPressedRestart |= Input.GetKeyDown(KeyCode.R);
				keyPressedRestart |= Input.GetButtonDown("Restart");
				keyPressedExit |= Input.GetButtonDown("Back");
				keyPressedExit |= Input.GetKeyDown(KeyCode.Escape);
				keyPressedExit |= Input.GetKeyDown(KeyCode.Backspace);

				// When several keys are pressed in one frame, restart wins over exit and exit wins
				// over resume. Only one notification is sent.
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
				else if( keyPressedResume == true )
				{
					// Resume, by "P", "Pause" or "Proceed", goes back to the in-game pause menu
					// and unpauses the game.
					m_returnMenu = PauseMenuSystem.Instance.getPauseMenu();

					m_gameMonitorScript.notifyUnpause();
					
					pressedButton = true;
					exitMenu = true;
				}
			}

			// Buttons are checked only if no key acted this frame. The first pressed button is
			// handled and ends the loop.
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
							if( button == m_resumeButton )
							{
								m_returnMenu = PauseMenuSystem.Instance.getPauseMenu();
								m_gameMonitorScript.notifyUnpause();
							}

							if( button == m_restartButton )
							{
								m_gameMonitorScript.notifyRestart();
							}

							if( button == m_exitButton )
							{
								m_gameMonitorScript.notifyExit();
							}
							
							// Any button press starts the exit transition, whichever button it
							// was.
							exitMenu = true;
							break;
						}
					}
				}
			}
			
			// All buttons begin their exit, and m_active turns false, so later frames run the
			// transition branch.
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
			foreach( dalberenButton button in m_buttons )
			{
				if( button != null )
					button.Update(timeDelta);
			}
			
			// All done.
			if( m_buttons[0].isInactive() == true )
			{
				// The first listed button is resume. Once it reports inactive, the transition
				// counts as finished and the stored menu is handed back.
				returnMenu = m_returnMenu;
			}
		}
		
		return returnMenu;
	}
	
	//===========================================================
	// PauseMainMenu.Draw
	//	Draw function for the pause main menu.
	//===========================================================
	public override void Draw()
	{ 
		// Draw only paints the buttons; this menu has no labels.
		foreach( dalberenButton button in m_buttons )
		{
			if( button != null )
				button.OnGUI();
		}
	}
}
