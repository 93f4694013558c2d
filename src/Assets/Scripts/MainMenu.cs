/*
 * Builds and runs the main menu screen. Initialise copies shared textures from
 * MainMenuSystem.Instance, picks fonts by screen type and stacks four buttons down the left
 * quarter of the screen, plus a game-centre button that is killed at once. Enter starts the
 * buttons and arms input. Update turns key or button presses into the next menu or a scene load,
 * then tells every button to exit. Draw paints a progress panel built from SuperCore counts and
 * times, then the buttons and three game stars. Initialise must run before the other methods,
 * which all rely on m_buttons, the textures and the fonts.
 */
using UnityEngine;
using System.Collections.Generic;

#region MainMenu
public class MainMenu: BaseMenu
{        
	Texture m_unpressedPlayTexture;
	Texture m_unpressedHowToPlayTexture;	
	Texture m_unpressedOptionsTexture;
	Texture m_unpressedBackTexture;

	Texture m_dropShadow512x128;
	Texture m_dropShadow512x256;

	dalberenButton m_playButton;
	dalberenButton m_howToPlayButton;
	dalberenButton m_shopButton;
	dalberenButton m_optionsButton;
	dalberenButton m_backButton;
	dalberenButton m_gameCentreButton;
		
	/// <summary>
	/// Screen scale from ScreenHandler; it multiplies every texture size, margin and shadow value
	/// used here.
	/// </summary>
	float m_scale = 1f;
	
	Texture m_starTexture;
	Texture m_starMissingTexture;
	
	/// <summary>
	/// Insertion order matters: index 0 is the play button, and the inactive branch of Update
	/// checks it to decide when the exit has finished.
	/// </summary>
	List<dalberenButton> m_buttons;
		
	/// <summary>
	/// True between Enter and the first chosen action; while false, Update only animates the
	/// buttons.
	/// </summary>
	bool m_active;
	
	/// <summary>
	/// Cleared by Enter and returned once the play button reports inactive.
	/// </summary>
	BaseMenu m_returnMenu;
	
	Font m_bigText;
	Font m_smallText;
		
	#region Methods	
	public MainMenu()
	{
	}

	public override void Initialise()
	{
		ScreenHandler.poke();
		
		m_unpressedPlayTexture = MainMenuSystem.Instance.g_unpressedPlayTexture;
		m_unpressedHowToPlayTexture = MainMenuSystem.Instance.g_unpressedHowToPlayTexture;		
		m_unpressedOptionsTexture = MainMenuSystem.Instance.g_unpressedOptionsTexture;
		m_unpressedBackTexture = MainMenuSystem.Instance.g_unpressedBackTexture;
		
		m_starTexture = MainMenuSystem.Instance.g_starTexture;
		m_starMissingTexture = MainMenuSystem.Instance.g_starMissingTexture;

		m_dropShadow512x128 = MainMenuSystem.Instance.g_dropShadow512x128;
		m_dropShadow512x256 = MainMenuSystem.Instance.g_dropShadow512x256;
		
		m_buttons = new List<dalberenButton>();
		
		ScreenHandler.poke();

       	m_scale = ScreenHandler.getScale();

		// Small screens get 40/20 fonts, large screens 80/40, and any other type 60/30.
		if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
		{
			m_bigText = Resources.Load("Fonts/Asap40/Asap40") as Font;
			m_smallText = Resources.Load("Fonts/Asap20/Asap20") as Font;
		}
		else if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge)
		{
			m_bigText = Resources.Load("Fonts/Asap80/Asap80") as Font;
			m_smallText = Resources.Load("Fonts/Asap40/Asap40") as Font;
		}
		else
		{
			m_bigText = Resources.Load("Fonts/Asap60/Asap60") as Font;
			m_smallText = Resources.Load("Fonts/Asap30/Asap30") as Font;
		}
				
		float margin = 64f * m_scale;
		int shadowSize =  (int) (16f * m_scale);
		
		int shadowOffset = (int)(8f * m_scale);
		float shadowAlpha = 0.3f;
					
		// Height of the four stacked buttons at the current scale; the game-centre button is not
		// part of the stack.
		float totalHeight = (m_unpressedPlayTexture.height +
							 m_unpressedHowToPlayTexture.height +	
							 m_unpressedOptionsTexture.height +
							 m_unpressedBackTexture.height) * m_scale;
		
		float blockHeight = totalHeight + 2 * margin;
		
		// Block height less one play-button height, so that starting at its half-height centres
		// the whole column on the screen.
		float empty = blockHeight - m_unpressedPlayTexture.height * m_scale;
		
		// Leftover space is split into four gaps. The clamp allows a negative gap, so on short
		// screens the buttons overlap by up to 64 scaled pixels. Example at scale 1 with four
		// 128-high textures on a 768 screen: block 640, available 128, gap 32.
		float availableHeight = ScreenHandler.getScreenHeight() - blockHeight;
		
		float margin2 = availableHeight / 4;
		
		margin2 = Mathf.Clamp(margin2, -64f * m_scale, 64f * m_scale);
				
		float allHeight = empty + margin2 * 4;
		
		// With the numbers above, allHeight = 512 + 128 = 640, so the play centre is 384 - 320 +
		// 64 = 128. Each next centre adds half the previous height, the gap and half its own
		// height, which puts how-to-play at 288.
		float yStart = Screen.height/2;
		yStart -= allHeight*0.5f;
		yStart += m_unpressedPlayTexture.height*0.5f*m_scale;
			
		m_playButton = new dalberenButton(m_unpressedPlayTexture, m_dropShadow512x128,
									ScreenHandler.getScreenWidth()/4,
									(int)yStart, 
			  						shadowSize,
									shadowAlpha,
									shadowOffset);
		m_buttons.Add(m_playButton);
			 
		m_playButton.m_scale = m_scale;
		m_playButton.m_hitScaleX = 1.1f;
		// The how-to-play button uses the taller 512x256 shadow and a smaller vertical hit scale
		// of 1.25. The other stacked buttons use 1.5.
		m_playButton.m_hitScaleY = 1.5f;
 		
		//--- offset
 
		yStart += m_unpressedPlayTexture.height*0.5f*m_scale;
		yStart += margin2;
		yStart += m_unpressedHowToPlayTexture.height*0.5f*m_scale;

		m_howToPlayButton = new dalberenButton(m_unpressedHowToPlayTexture, m_dropShadow512x256,
									ScreenHandler.getScreenWidth()/4,
									(int)yStart,
			  						shadowSize,
									shadowAlpha,
									shadowOffset);
		m_buttons.Add(m_howToPlayButton);
		
		m_howToPlayButton.m_scale = m_scale;
		m_howToPlayButton.m_hitScaleX = 1.1f;
		m_howToPlayButton.m_hitScaleY = 1.25f;
		
 		//--- offset
 		
		yStart += m_unpressedHowToPlayTexture.height*0.5f*m_scale;
		yStart += margin2;
		yStart += m_unpressedOptionsTexture.height*0.5f*m_scale;
 		
		m_optionsButton = new dalberenButton(m_unpressedOptionsTexture, m_dropShadow512x128,
									ScreenHandler.getScreenWidth()/4,
									(int)yStart,
			  						shadowSize,
									shadowAlpha,
									shadowOffset);
		m_buttons.Add(m_optionsButton);
		
		m_optionsButton.m_scale = m_scale;
		m_optionsButton.m_hitScaleX = 1.1f;
		m_optionsButton.m_hitScaleY = 1.5f;
 		
		//--- offset
 		
		yStart += m_unpressedOptionsTexture.height*0.5f*m_scale;
		yStart += margin2;
		yStart += m_unpressedBackTexture.height*0.5f*m_scale;
 		
		m_backButton = new dalberenButton(m_unpressedBackTexture, m_dropShadow512x128,
									ScreenHandler.getScreenWidth()/4,
									(int)yStart, 
			  						shadowSize,
									shadowAlpha,
									shadowOffset);
		m_buttons.Add(m_backButton);
		
		m_backButton.m_scale = m_scale;
		m_backButton.m_hitScaleX = 1.1f;
		m_backButton.m_hitScaleY = 1.5f;
 		
		//--- game centre 
		
		m_gameCentreButton = new dalberenButton(MainMenuSystem.Instance.g_unpressedGameCenterTexture, 
											MainMenuSystem.Instance.g_gameCenterShadowTexture,
									(int)(Screen.width*0.9f),
									(int)(Screen.height*0.25f),
			  						shadowSize,
									shadowAlpha,
									shadowOffset);
		m_buttons.Add(m_gameCentreButton);
				
		// Drawn at 80% of the menu scale, anchored at 90% of the width and 25% of the height.
		m_gameCentreButton.m_scale = m_scale*0.8f;
		m_gameCentreButton.m_hitScaleX = 1.1f;
		m_gameCentreButton.m_hitScaleY = 1.5f;
		
		m_gameCentreButton.m_multiPress = true;
		
		// It stays in m_buttons, so Enter, Update, RequestExit and OnGUI still reach it after
		// Kill.
		m_gameCentreButton.Kill();
	}

	public override void Enter()
	{
		// Buttons never assigned, such as the shop button, are not in the list. The null checks
		// only guard against empty entries.
		foreach (dalberenButton button in m_buttons)
			if (button != null)
				button.Start();
		
		m_returnMenu = null;
		m_active = true;
	}
	
	public override BaseMenu Update(float timeDelta)
	{
		// Returning this keeps MainMenuSystem on the same menu. Any other value, null included,
		// makes it switch on its next Update.
		BaseMenu nextMenu = this;
		
		if (m_active == true)
		{
			//--- check buttons
		
			bool quit = false;

			// Always false at this point, so the keyboard block below runs on every active frame.
			bool handled = false;

			if (handled == false)
			{	
				bool selectButton = false;

				//--- hard keyboard inputs		
				selectButton |= Input.GetKeyDown(KeyCode.A);    
				selectButton |= Input.GetKeyDown(KeyCode.Z);    
				selectButton |= Input.GetKeyDown(KeyCode.X);    
				selectButton |= Input.GetKeyDown(KeyCode.C);    
				selectButton |= Input.GetKeyDown(KeyCode.V);    
				selectButton |= Input.GetKeyDown(KeyCode.B);    
				selectButton |= Input.GetKeyDown(KeyCode.N);    
				selectButton |= Input.GetKeyDown(KeyCode.M);    
				selectButton |= Input.GetKeyDown(KeyCode.Space);    
				selectButton |= Input.GetKeyDown(KeyCode.Return);    
				selectButton |= Input.GetKeyDown(KeyCode.D);  

				selectButton |= Input.GetButtonDown("Proceed");
 
				bool back = false;

  				back |= Input.GetButtonDown("Back");
				back |= Input.GetKeyDown(KeyCode.Escape);  
				back |= Input.GetKeyDown(KeyCode.Backspace);  
 	
 				// Select is tested first, so if select and back are pressed in the same frame,
 				// select wins. Either choice returns the new menu from this same call.
 				if (selectButton == true)
 				{
					nextMenu = MainMenuSystem.Instance.getDifficultySelectMenu();
					quit = true;
					handled = true;
				}
				else if (back == true)
				{
					// Back clears SuperCore's first-entry flag before reloading the title scene.
					SuperCore.instance().resetFirstEntry();
					
					Application.LoadLevel ("TitleScreen");
					
					quit = true;
					handled = true;
				}
			}
		
			//--- soft button input
			if (handled == false)
			{						
			 	foreach (dalberenButton button in m_buttons)
				{
					// The first button whose Update returns true wins, and the break skips
					// updating the buttons after it for this frame.
					if (button != null && button.Update(timeDelta) == true)
					{
					 	if (button == m_playButton)
						{
							quit = true;
							nextMenu = MainMenuSystem.Instance.getDifficultySelectMenu();
						}
					 	if (button == m_howToPlayButton)
						{
							// This sets quit but leaves nextMenu as this menu; only the scene load
							// moves on.
							quit = true;
							Application.LoadLevel ("HowToPlayScene");							
						}
					 	if (button == m_shopButton)
						{
							quit = true;
							nextMenu = MainMenuSystem.Instance.getShopMenu();
						}
					 	if (button == m_optionsButton)
						{
							quit = true;
							nextMenu = MainMenuSystem.Instance.getOptionsMenu();
						}
					 	if (button == m_backButton)
						{
							// This path loads the title scene without setting quit, so the buttons
							// are not asked to exit.
							SuperCore.instance().resetFirstEntry();
							Application.LoadLevel ("TitleScreen");
						}
						 							
						break;
					}
				}
			}
			
			if (quit == true)
			{
				// Every button is asked to exit, and the menu then stops reading input.
				foreach (dalberenButton button in m_buttons)
					if (button != null)
						button.RequestExit();
				
				m_active = false;
			}
		}			
		else
		{
		 	foreach (dalberenButton button in m_buttons)
				if (button != null)
					button.Update(timeDelta);
				
			// Uses the play button as the marker for the exit having finished; this needs
			// m_buttons to be non-empty.
			if (m_buttons[0].isInactive())
				nextMenu = m_returnMenu;
		}
		
		return nextMenu;
	}
	 			
	public override void Draw()
	{		
		// Stars are drawn at half the menu scale, with a gap of a tenth of a star width, centred
		// at two thirds of the screen width.
		float starScale = m_scale * 0.5f;
		float starWidth = m_starTexture.width * starScale;
		float starGap = starWidth * 0.1f;
		float starHeight = m_starTexture.height * starScale;
		float starCentreX = ScreenHandler.getScreenWidth() * 2 / 3;
		float starCentreY = ScreenHandler.getScreenHeight() * 0.5f;

		// This changes the current skin's shared Label style, so the font set last also applies to
		// later labels that use it.
		GUIStyle labelStyle = GUI.skin.GetStyle("Label");
		labelStyle.alignment = TextAnchor.MiddleCenter;
		labelStyle.font = m_bigText;

		// Labels are a full screen wide but centred at 66% of the width, and MiddleCenter
		// alignment centres the text on that point.
		float labelWidth = Screen.width * 1f;
		float labelHeight = Screen.height * 0.2f;
		float labelX = ScreenHandler.getScreenWidth() * 0.66f - labelWidth * 0.5f;

		SuperCore core = SuperCore.instance();
		int coreLevels = core.getNumberOfCoreLevels();

		string completeText = string.Format("{0} of {1} Complete Stars", core.getNumberOfCompletedCoreLevels(), coreLevels);
		string perfectText = string.Format("{0} of {1} Perfect Stars", core.getNumberOfPerfectCoreLevels(), coreLevels);
		string fastText = string.Format("{0} of {1} Fast Stars", core.getNumberOfFastCoreLevels(), coreLevels);

		// Each count line becomes an "All ... Awarded!" line once it equals the level total. With
		// zero core levels, all three lines show this.
		if (core.getNumberOfCompletedCoreLevels() == core.getNumberOfCoreLevels())
			completeText = "All Complete Stars Awarded!";
		if (core.getNumberOfPerfectCoreLevels() == core.getNumberOfCoreLevels())
			perfectText = "All Perfect Stars Awarded!";
		if (core.getNumberOfFastCoreLevels() == core.getNumberOfCoreLevels())
			fastText = "All Fast Stars Awarded!";

		GUI.Label(new Rect(labelX, ScreenHandler.getScreenHeight() * 0.12f - labelHeight * 0.5f, labelWidth, labelHeight), "GAME PROGRESS");

		//--- total time

		float gameTime = core.getCoreGameTime();

		float timeY = 0.26f;
		float timeTitleY = timeY - 0.065f;
		float timeNoteY = timeY + 0.06f;

		labelStyle.font = m_smallText;
		GUI.color = new Color(1f, 1f, 1f, 0.6f);
		GUI.Label(new Rect(labelX, Screen.height * timeTitleY - labelHeight * 0.5f, labelWidth, labelHeight), "Total Time");

		// A time of zero or less is shown as "No Time Set", with a hint to complete all levels.
		if (gameTime > 0f)
		{
			string timeText = dalberenUtility.timeToString(gameTime);

			labelStyle.font = m_bigText;
			GUI.color = new Color(1f, 1f, 1f, 1f);
			GUI.Label(new Rect(labelX, Screen.height * timeY - labelHeight * 0.5f, labelWidth, labelHeight), timeText);

			labelStyle.font = m_smallText;
			GUI.color = new Color(1f, 1f, 1f, 0.6f);
			GUI.Label(new Rect(labelX, Screen.height * timeNoteY - labelHeight * 0.5f, labelWidth, labelHeight), "Beat Best Times To Improve!");
		}
		else
		{
			labelStyle.font = m_bigText;
			GUI.color = new Color(1f, 1f, 1f, 0.8f);
			GUI.Label(new Rect(labelX, Screen.height * timeY - labelHeight * 0.5f, labelWidth, labelHeight), "No Time Set");

			labelStyle.font = m_smallText;
			GUI.color = new Color(1f, 1f, 1f, 0.6f);
			GUI.Label(new Rect(labelX, Screen.height * timeNoteY - labelHeight * 0.5f, labelWidth, labelHeight), "(Complete All Levels)");

			GUI.color = new Color(1f, 1f, 1f, 1f);
		}

		//--- star counts

		float countY = ScreenHandler.getScreenHeight() * 0.75f;
		// The three count lines start at 75% of the height and move down 5% of the height for each
		// line.
		float countStep = ScreenHandler.getScreenHeight() * 0.05f;

		labelStyle.font = m_smallText;
		GUI.color = new Color(1f, 1f, 1f, 0.6f);

		GUI.Label(new Rect(labelX, countY - labelHeight * 0.5f, labelWidth, labelHeight), completeText);
		countY += countStep;
		GUI.Label(new Rect(labelX, countY - labelHeight * 0.5f, labelWidth, labelHeight), perfectText);
		countY += countStep;
		GUI.Label(new Rect(labelX, countY - labelHeight * 0.5f, labelWidth, labelHeight), fastText);

		// Opacity is restored before the buttons are drawn, so they are not faded by the dimmed
		// labels.
		GUI.color = new Color(1f, 1f, 1f, 1f);

	 	foreach (dalberenButton button in m_buttons)
			if (button != null)
				button.OnGUI();		

		//--- game stars

		float starY = starCentreY - starHeight * 0.5f;
		float badgeY = starCentreY + starHeight * 0.5f + 16f * m_scale;

		// With star width w and gap g, the star left edges are cx-1.5w-g, cx-0.5w and cx+0.5w+g.
		// Their badge centres at cx-w-g, cx and cx+w+g line up with the star centres.
		drawStar(core.getGameCompleteStar(),
				 starCentreX - starWidth * 0.5f - starGap - starWidth, starY, starWidth, starHeight,
				 MainMenuSystem.Instance.g_activeCompleteTexture, starCentreX - starWidth - starGap, badgeY);

		drawStar(core.getGamePerfectStar(),
				 starCentreX - starWidth * 0.5f, starY, starWidth, starHeight,
				 MainMenuSystem.Instance.g_activePerfectTexture, starCentreX, badgeY);

		drawStar(core.getGameFastStar(),
				 starCentreX + starWidth * 0.5f + starGap, starY, starWidth, starHeight,
				 MainMenuSystem.Instance.g_activeFastTexture, starCentreX + starWidth + starGap, badgeY);
	}

	/// <summary>
	/// Draws a star, using the missing texture if the star was not awarded, and a badge below it.
	/// The badge is sized by the full menu scale rather than the star scale.
	/// </summary>
	void drawStar(bool awarded, float starX, float starY, float starWidth, float starHeight,
				  Texture badgeTexture, float badgeCentreX, float badgeY)
	{
		GUI.color = new Color(1f, 1f, 1f, 1f);

		Texture starTexture = awarded ? m_starTexture : m_starMissingTexture;
		GUI.DrawTexture(new Rect(starX, starY, starWidth, starHeight), starTexture, ScaleMode.StretchToFill, true);

		// Missing stars leave their badge at 40% opacity. GUI.color keeps that value after this
		// returns.
		if (awarded == true)
			GUI.color = new Color(1f, 1f, 1f, 1f);
		else
			GUI.color = new Color(1f, 1f, 1f, 0.4f);

		float badgeWidth = badgeTexture.width * m_scale;
		float badgeHeight = badgeTexture.height * m_scale;

		GUI.DrawTexture(new Rect(badgeCentreX - badgeWidth * 0.5f, badgeY, badgeWidth, badgeHeight), badgeTexture, ScaleMode.StretchToFill, true);
	}
	#endregion
}
#endregion
