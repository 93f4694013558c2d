/*
 * Builds and runs the options screen. Initialise picks fonts by screen size, takes shared textures
 * from MainMenuSystem.Instance and places the buttons at fractions of the screen size. Enter shows
 * the music button that matches the current setting and starts each listed button. Update is
 * polled in the GUI loop and returns this menu until an exit choice has finished its transition,
 * then returns m_returnMenu. m_active divides Update into an input phase and a transition phase,
 * and Draw paints a header bar, labels and the buttons, faded by m_baseAlpha.
 */
using UnityEngine;
using System.Collections.Generic;

public class OptionsMenu : BaseMenu
{
	// Buttons.
	private Texture m_unpressedBackTexture;
	private Texture m_unpressedResetTexture;
	private Texture m_unpressedMusicOnTexture;
	private Texture m_unpressedMusicOffTexture;
	private Texture m_unpressedCreditsTexture;
	private Texture m_unpressedStatsTexture;
	private Texture m_dropShadow512x128;
	private Texture m_dropShadow256x128;
	private Texture m_blankTexture;

	// Buttons.
	private dalberenButton m_resetButton;
	private dalberenButton m_backButton;
	private dalberenButton m_creditsButton;
	private dalberenButton m_statsButton;
	private dalberenButton m_musicOnButton;
	private dalberenButton m_musicOffButton;
	private dalberenButton m_unlockChoppersButton;
	/// <summary>
	/// Enter, Update and Draw walk this list. Its order sets which button is checked first, and a
	/// press stops the walk for that frame.
	/// </summary>
	private List<dalberenButton> m_buttons;

	// State.
	private bool m_active;
	/// <summary>
	/// The menu handed back once the back button's exit transition ends. Enter clears it to null,
	/// and only back, stats and reset set it.
	/// </summary>
	private BaseMenu m_returnMenu;

	// Fonts.
	private Font m_bigText;
	private Font m_smallText;
	/// <summary>
	/// Kept for Draw, which uses it to size the gap beside the MUSIC label.
	/// </summary>
	float m_scale = 1.0f;
	int m_scaledButtonHeight = 1;
	int m_scaledSmallButtonWidth = 1;

	//===========================================================
	// OptionsMenu.Initialise
	//	Initialisation for the options menu.
	//===========================================================
	public override void Initialise()
	{
		ScreenHandler.poke();
		m_scale = ScreenHandler.getScale();

		// Setup font.
		if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
		{
			m_bigText = (Font)Resources.Load("Fonts/Asap40/Asap40");
			m_smallText = (Font)Resources.Load("Fonts/Asap20/Asap20");
		}
		else if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge)
		{
			m_bigText = (Font)Resources.Load("Fonts/Asap80/Asap80");
			m_smallText = (Font)Resources.Load("Fonts/Asap40/Asap40");
		}
		else // medium
		{
			m_bigText = (Font)Resources.Load("Fonts/Asap60/Asap60");
			m_smallText = (Font)Resources.Load("Fonts/Asap30/Asap30");
		}

		// Setup textures.
		m_unpressedBackTexture = MainMenuSystem.Instance.g_unpressedBackTexture;
		m_unpressedResetTexture = MainMenuSystem.Instance.g_unpressedResetTexture;
		m_unpressedMusicOnTexture = MainMenuSystem.Instance.g_unpressedOnTexture;
		m_unpressedMusicOffTexture = MainMenuSystem.Instance.g_unpressedOffTexture;
		m_unpressedCreditsTexture = MainMenuSystem.Instance.g_unpressedCreditsTexture;
		m_unpressedStatsTexture = MainMenuSystem.Instance.g_unpressedStatsTexture;
		m_dropShadow512x128 = MainMenuSystem.Instance.g_dropShadow512x128;
		m_dropShadow256x128 = MainMenuSystem.Instance.g_dropShadow256x128;
		m_blankTexture = MainMenuSystem.Instance.g_blankTexture;

		// Setup buttons.
		m_buttons = new List<dalberenButton>();
		float scale = ScreenHandler.getScale();
		// Margin and shadow sizes follow the screen scale. At scale 1.5, elementHeight is 96,
		// shadowSize is 24 and shadowOffset is 12 pixels.
		int elementHeight = (int)(64f * scale);
		int shadowSize = (int)(16f * scale);
		int shadowOffset = (int)(8f * scale);
		float shadowAlpha = 0.3f;

		// The back texture's scaled height places the back button. The music-on texture's scaled
		// width places both music buttons.
		m_scaledButtonHeight = (int)(m_unpressedBackTexture.height * scale);
		m_scaledSmallButtonWidth = (int)(m_unpressedMusicOnTexture.width * scale);

		// Music on button.
		m_musicOnButton = new dalberenButton( m_unpressedMusicOnTexture,
									 m_dropShadow256x128,
									 ScreenHandler.getScreenWidth() / 2 + m_scaledSmallButtonWidth / 2 + elementHeight / 2,
									 (ScreenHandler.getScreenHeight() * 2) / 10,
									 shadowSize,
									 shadowAlpha,
									 shadowOffset );
		// Both music buttons sit on the same spot, right of centre at 20% of screen height. With
		// width 1280, a 128-pixel button and a 64-pixel margin, x = 640 + 64 + 32 = 736. Enter
		// leaves only one of them shown.
		m_buttons.Add(m_musicOnButton);
		m_musicOnButton.m_scale = scale;
		m_musicOnButton.m_hitScaleX = 1.1f;
		m_musicOnButton.m_hitScaleY = 1.1f;

		// Music off button.
		m_musicOffButton = new dalberenButton( m_unpressedMusicOffTexture,
									 m_dropShadow256x128,
									 ScreenHandler.getScreenWidth() / 2 +  m_scaledSmallButtonWidth / 2 + elementHeight / 2,
									 (ScreenHandler.getScreenHeight() * 2) / 10,
									 shadowSize,
									 shadowAlpha,
									 shadowOffset );
		m_buttons.Add(m_musicOffButton);
		m_musicOffButton.m_scale = scale;
		m_musicOffButton.m_hitScaleX = 1.1f;
		m_musicOffButton.m_hitScaleY = 1.1f;
		m_musicOnButton.m_multiPress = true;
		m_musicOffButton.m_multiPress = true;
		
		// Stats button.
		m_statsButton = new dalberenButton( m_unpressedStatsTexture,
									 m_dropShadow512x128,
									 ScreenHandler.getScreenWidth() / 2,
									 (ScreenHandler.getScreenHeight() * 35) / 100,
									 shadowSize,
									 shadowAlpha,
									 shadowOffset );
		// The wide buttons stack down the centre at 35%, 50% and 70% of screen height, with back
		// anchored to the bottom.
		m_buttons.Add(m_statsButton);
		m_statsButton.m_scale = scale;
		m_statsButton.m_hitScaleX = 1.1f;
		m_statsButton.m_hitScaleY = 1.1f;

		// Credits button.
		m_creditsButton = new dalberenButton( m_unpressedCreditsTexture,
									 m_dropShadow512x128,
									 ScreenHandler.getScreenWidth() / 2,
									 (ScreenHandler.getScreenHeight() * 50) / 100,
									 shadowSize,
									 shadowAlpha,
									 shadowOffset );
		m_buttons.Add(m_creditsButton);
		m_creditsButton.m_scale = scale;
		m_creditsButton.m_hitScaleX = 1.1f;
		m_creditsButton.m_hitScaleY = 1.1f;

		// Reset button.
		m_resetButton = new dalberenButton( m_unpressedResetTexture,
									 m_dropShadow512x128,
									 ScreenHandler.getScreenWidth() / 2,
									 (ScreenHandler.getScreenHeight() * 70) / 100,
									 shadowSize,
									 shadowAlpha,
									 shadowOffset );
		m_buttons.Add(m_resetButton);
		m_resetButton.m_scale = scale;
		m_resetButton.m_hitScaleX = 1.1f;
		m_resetButton.m_hitScaleY = 1.1f;
		
		// Back button.
		m_backButton = new dalberenButton( m_unpressedBackTexture,
									 m_dropShadow512x128,
									 ScreenHandler.getScreenWidth() / 2,
									 ScreenHandler.getScreenHeight() - (m_scaledButtonHeight / 2 + elementHeight),
									 shadowSize,
									 shadowAlpha,
									 shadowOffset );
		// Back sits one margin plus half its height above the bottom. At height 720 with a
		// 128-pixel texture at scale 1, that is 720 - (64 + 64) = 592.
		m_buttons.Add(m_backButton);
		m_backButton.m_scale = scale;
		m_backButton.m_hitScaleX = 1.1f;
		m_backButton.m_hitScaleY = 1.1f;

		// Unlocker button.
		m_unlockChoppersButton = new dalberenButton( m_unpressedMusicOnTexture,
												 m_dropShadow256x128,
												 ScreenHandler.getScreenWidth() * 85 / 100,
												 (ScreenHandler.getScreenHeight() * 30) / 100,
												 shadowSize,
												 shadowAlpha,
												 shadowOffset );
		// This button reuses the music-on texture at 85% width and 30% height and is set up like
		// the music toggles.
		m_unlockChoppersButton.m_scale = scale;
		m_unlockChoppersButton.m_hitScaleX = 1.1f;
		m_unlockChoppersButton.m_hitScaleY = 1.1f;
		m_unlockChoppersButton.m_multiPress = true;
	}

	//===========================================================
	// OptionsMenu.Enter
	//	Recieves notification that this menu has become active.
	//===========================================================
	public override void Enter()
	{
		// Base entry handling runs before any button is touched.
		base.Enter();

		// Kills the music button that does not match SuperCore's current setting before the start
		// loop below. When music is on, only the on button stays.
		if( SuperCore.instance().isMusicOn() )
		{
			m_musicOffButton.Kill();
		}
		else
		{
			m_musicOnButton.Kill();
		}

		foreach( dalberenButton button in m_buttons )
		{
			if( button != null )
				button.Start();
		}

		// Clearing the return menu and setting active makes each visit begin in the input phase
		// with no leftover target.
		m_returnMenu = null;
		m_active = true;
	}

	//===========================================================
	// OptionsMenu.Update
	//	Update logic for the options menu. Note this is part
	//	of the gui loop.
	//===========================================================
	public override BaseMenu Update(float timeDelta)
	{
		base.Update(timeDelta);

		// Returning this means "stay on this menu". Only the transition branch can return
		// something else.
		BaseMenu returnMenu = this;

		// Active update.
		if( m_active == true )
		{
			bool exitMenu = false;
			bool buttonPressed = false;
			bool proceedPressed = false;
			
			// Detect controller input.
			proceedPressed |= Input.GetKeyDown(KeyCode.A);
			proceedPressed |= Input.GetKeyDown(KeyCode.Z);
			proceedPressed |= Input.GetKeyDown(KeyCode.X);
			proceedPressed |= Input.GetKeyDown(KeyCode.C);
			proceedPressed |= Input.GetKeyDown(KeyCode.V);
			proceedPressed |= Input.GetKeyDown(KeyCode.B);
			proceedPressed |= Input.GetKeyDown(KeyCode.N);
			proceedPressed |= Input.GetKeyDown(KeyCode.M);
			proceedPressed |= Input.GetKeyDown(KeyCode.Space);
			proceedPressed |= Input.GetKeyDown(KeyCode.Return);
			proceedPressed |= Input.GetKeyDown(KeyCode.D);
			
			proceedPressed |= Input.GetButtonDown("Proceed");
			
			
			bool backPressed = false;
			
			// Back comes from the "Back" input button, Escape or Backspace. When any of them is
			// pressed, it acts like the back button.
			backPressed |= Input.GetButtonDown("Back");
			backPressed |= Input.GetKeyDown(KeyCode.Escape);
			backPressed |= Input.GetKeyDown(KeyCode.Backspace);
			
			// If back is selected we exit.
			if( backPressed )
			{
				// Marking a press here skips the button loop, so no button updates in the frame
				// the back key is used.
				m_returnMenu = MainMenuSystem.Instance.getMainMenu();
				exitMenu = true;
				buttonPressed = true;
			}
			
			if( buttonPressed == false )
			{
				// Update and check buttons.
				foreach( dalberenButton button in m_buttons )
				{
					if( button != null )
					{
						// The first button whose Update reports a press is handled. The break
						// below stops the loop, so buttons later in the list are not updated that
						// frame.
						if( button.Update(timeDelta) == true )
						{
							// Handle button press.
							if( button == m_backButton )
							{
								exitMenu = true;
								m_returnMenu = MainMenuSystem.Instance.getMainMenu();
							}
							
							// The music toggle swaps which button is shown, stores the setting
							// through SuperCore and stops or starts the title music. It does not
							// set exitMenu, so the menu stays active.
							if( button == m_musicOnButton )
							{
								m_musicOnButton.Kill();
								m_musicOffButton.Spawn();
								SuperCore.instance().TurnMusicOff();
								TitleMusicScript.instance.StopMusic();
							}
							
							if( button == m_musicOffButton )
							{
								m_musicOffButton.Kill();
								m_musicOnButton.Spawn();
								SuperCore.instance().TurnMusicOn();
								TitleMusicScript.instance.StartMusic();
							}

							// Credits starts the exit and loads the credits scene after notifying
							// SuperCore. m_returnMenu keeps the null it got in Enter.
							if( button == m_creditsButton )
							{
								exitMenu = true;
								SuperCore.instance().notifyRequireOptionsMenu();
								Application.LoadLevel("CreditsScene");
							}

							// Stats and reset each name the next menu, which is handed back once
							// the exit transition ends.
							if( button == m_statsButton )
							{
								exitMenu = true;
								m_returnMenu = MainMenuSystem.Instance.getStatsMenu();
							}

							if( button == m_resetButton )
							{
								exitMenu = true;
								m_returnMenu = MainMenuSystem.Instance.getResetMenu();
							}

							// Unlocks three chopper types through SuperCore, notifies it and loads
							// the game-complete scene. exitMenu stays false here.
							if( button == m_unlockChoppersButton )
							{
								SuperCore.instance().UnlockChopper(ChopperHandler.ChopperType.UFO);
								SuperCore.instance().UnlockChopper(ChopperHandler.ChopperType.Attack);
								SuperCore.instance().UnlockChopper(ChopperHandler.ChopperType.SuperPro);
								SuperCore.instance().notifyRequireOptionsMenu();
								Application.LoadLevel("GameCompleteScene");
							}

							break;
						}
					}
				}
			}
			
			// Every button is asked to exit, and m_active turns false, so the transition branch
			// handles later frames.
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
			// Buttons keep updating here so their exit transitions can run; their return values
			// are ignored.
			foreach( dalberenButton button in m_buttons )
			{
				if( button != null )
					button.Update(timeDelta);
			}

			// All done (the back button: a music button may be killed).
			if( m_backButton.isInactive() == true )
			{
				// This is the only place Update hands back another menu.
				returnMenu = m_returnMenu;
			}
		}

		return returnMenu;
	}
	
	//===========================================================
	// OptionsMenu.Draw
	//	Draw function for the options menu.
	//===========================================================
	public override void Draw()
	{
		// This is the skin's own Label style, so font and alignment changes carry over. Each label
		// below sets them before it draws.
		GUIStyle guiStyle = GUI.skin.GetStyle("Label");
		
		guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.font = m_bigText;
		
		// SIZE is the gap left between the MUSIC label and the screen centre: 32 pixels at scale
		// 1.
		int SIZE = (int)(32f * m_scale);
		float labelHeight = Screen.height * 0.2f;
		// The header bar is 12% of screen height, for example 86.4 pixels at 720.
		float height = ((float)ScreenHandler.getScreenHeight()) * 0.12f;

		// The bar is drawn at 30% of the menu's fading alpha, and the text after it at full alpha.
		GUI.color = new Color(1f, 1f, 1f, m_baseAlpha * 0.3f);
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, height), m_blankTexture, ScaleMode.StretchToFill, true, 0);
		
		GUI.color = new Color(1f, 1f, 1f, m_baseAlpha);
		guiStyle.font = m_bigText;
		guiStyle.alignment = TextAnchor.MiddleLeft;
		// The title is inset from the left by a quarter of the bar height.
		GUI.Label(new Rect(height * 0.25f, 0f, ScreenHandler.getScreenWidth(), height), "OPTIONS");
		guiStyle.font = m_bigText;
		guiStyle.alignment = TextAnchor.MiddleRight;
		
		// MUSIC is measured in the big font so its right edge lands SIZE pixels left of centre. It
		// is centred vertically on 20% of screen height, the row of the music buttons.
		Vector2 msize = guiStyle.CalcSize(new GUIContent("MUSIC"));
		GUI.Label(new Rect( ScreenHandler.getScreenWidth()*0.5f - msize.x - SIZE, ScreenHandler.getScreenHeight()*0.2f - labelHeight / 2, msize.x, labelHeight), "MUSIC");

		GUI.color = new Color(1f, 1f, 1f, m_baseAlpha * 0.6f);
		guiStyle.font = m_smallText;
		guiStyle.alignment = TextAnchor.LowerRight;
		// Small text drawn at 60% alpha into the bottom-right corner, kept inside 99% of the
		// screen width and height.
		GUI.Label(new Rect( 0f, 0f, ScreenHandler.getScreenWidth() * 0.99f, ScreenHandler.getScreenHeight() * 0.99f), "v1.01");

		foreach( dalberenButton button in m_buttons )
		{
			if( button != null )
				button.OnGUI();
		}
	}
}
