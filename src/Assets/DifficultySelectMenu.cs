/*
 * Presents each world as a difficulty choice, letting the player cycle worlds with arrow buttons,
 * keys, a stick axis or pad buttons, and moving to the level select or main menu on select or
 * back. Initialise must run before Enter, since it builds the buttons from MainMenuSystem.Instance
 * textures; Enter reads the chosen world from SuperCore, and every world change is written back at
 * once. Update returns this menu until select or back asks every button to exit, then returns the
 * target menu once the first button is inactive. Draw shows the world's name, best time,
 * completion count and stars.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DifficultySelectMenu : BaseMenu
{
	private Texture m_unpressedNextTexture;
	private Texture m_unpressedPreviousTexture;
	private Texture m_unpressedSelectTexture;
	private Texture m_unpressedBackTexture;
	private Texture m_starTexture;
	private Texture m_starMissingTexture;
	
	private Texture m_blankTexture;
	
	private Texture m_dropShadow512x128;
	private Texture m_dropShadow256x128;
	
	private dalberenButton m_previousWorldButton;
	private dalberenButton m_nextWorldButton;
	private dalberenButton m_selectButton;
	private dalberenButton m_backButton;
	private List<dalberenButton> m_buttons;
	
	private bool m_active;
	
	/// <summary>
	/// Menu that Update hands back once the exit finishes; it is set along with the transition and
	/// cleared on Enter.
	/// </summary>
	private BaseMenu m_returnMenu;
	
	private SuperCore m_superCore;
	
	private Font m_bigText;
	private Font m_mediumText;
	private Font m_smallText;
	
	/// <summary>
	/// Index of the shown world, kept between 0 and the world count minus one and mirrored into
	/// SuperCore whenever it changes.
	/// </summary>
	private int m_world;
    
	private float m_difficultyButtonHeight = 0.25f;
	private float m_difficultyHeight 		= 0.25f;
	private float m_difficultyDescriptionHeight 		= 0.33f;
	
	
	private float m_scale = 1.0f;
	
	/// <summary>
	/// Axis value from the previous frame; starting at 1.0 means a stick already held when the menu
	/// opens cannot step the world until it returns to rest.
	/// </summary>
	private float m_lastLeftRight 	= 1.0f;
	
	public override void Initialise()
	{
		ScreenHandler.poke();
		m_scale = ScreenHandler.getScale();
		
		// Font sets step with screen type: small screens use 40/30/20, large ones 80/60/40, and
		// any other type 60/40/30.
		if(ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
		{
			m_bigText = (Font) Resources.Load("Fonts/Asap40/Asap40");
			m_mediumText = (Font) Resources.Load("Fonts/Asap30/Asap30");
			m_smallText = (Font) Resources.Load("Fonts/Asap20/Asap20");	
		}
		else if(ScreenHandler.getScreenType() ==  ScreenHandler.ScreenType.ScreenTypeLarge)
		{
			m_bigText = (Font) Resources.Load("Fonts/Asap80/Asap80");
			m_mediumText = (Font) Resources.Load("Fonts/Asap60/Asap60");
			m_smallText = (Font) Resources.Load("Fonts/Asap40/Asap40");
		}
		else
		{
			m_bigText = (Font) Resources.Load("Fonts/Asap60/Asap60");
			m_mediumText = (Font) Resources.Load("Fonts/Asap40/Asap40");
			m_smallText = (Font) Resources.Load("Fonts/Asap30/Asap30");
		}
		
		m_unpressedNextTexture = MainMenuSystem.Instance.g_unpressedNextTexture;
		m_unpressedPreviousTexture = MainMenuSystem.Instance.g_unpressedPreviousTexture;
		m_unpressedSelectTexture = MainMenuSystem.Instance.g_unpressedSelectTexture;
		m_unpressedBackTexture = MainMenuSystem.Instance.g_unpressedBackTexture;
		m_starTexture = MainMenuSystem.Instance.g_starTexture;
		m_starMissingTexture = MainMenuSystem.Instance.g_starMissingTexture;
		
		m_dropShadow512x128 = MainMenuSystem.Instance.g_dropShadow512x128;
		m_dropShadow256x128 = MainMenuSystem.Instance.g_dropShadow256x128;
		m_blankTexture = MainMenuSystem.Instance.g_blankTexture;
		
		
		// Order matters: the previous arrow is added first, and Update uses m_buttons[0] to tell
		// when the exit has finished.
		m_buttons = new List<dalberenButton>();
		
		float scale = ScreenHandler.getScale();
		
		// Pixel sizes follow the screen scale; at scale 0.5 the padding is 32, the shadow size 8
		// and the shadow offset 4, truncated to whole pixels.
		int textPadding = (int)(64.0f * scale);
		int shadowSize = (int)(16.0f*scale);
		int shadowOffset = (int)(8.0f*scale);
		
		float shadowAlpha = 0.3f;
		
		int imageHeight = (int)(m_unpressedNextTexture.height*scale);
		
		// Arrow buttons sit at 15% and 85% of the width on the world-name row; only they set
		// m_multiPress.
		m_previousWorldButton = new dalberenButton(m_unpressedPreviousTexture, m_dropShadow256x128, (int)(ScreenHandler.getScreenWidth()*0.15f), (int)(ScreenHandler.getScreenHeight() * m_difficultyButtonHeight), shadowSize, shadowAlpha, shadowOffset);
		m_buttons.Add(m_previousWorldButton);
		m_previousWorldButton.m_scale = scale;
		m_previousWorldButton.m_multiPress = true;
		m_previousWorldButton.m_hitScaleX = 1.1f;
		m_previousWorldButton.m_hitScaleY = 2.0f;
		
		m_nextWorldButton = new dalberenButton(m_unpressedNextTexture, m_dropShadow256x128, (int)(ScreenHandler.getScreenWidth() * 0.85f), (int)(ScreenHandler.getScreenHeight() * m_difficultyButtonHeight), shadowSize, shadowAlpha, shadowOffset);
		m_buttons.Add(m_nextWorldButton);
		m_nextWorldButton.m_scale = scale;
		m_nextWorldButton.m_multiPress = true;
		m_nextWorldButton.m_hitScaleX = 1.1f;
		m_nextWorldButton.m_hitScaleY = 2.0f;
		
		// Select is centred at three quarters of the width and back at one quarter, both
		// imageHeight/2 + textPadding above the bottom; a 128-pixel texture at scale 1 puts them
		// 64 + 64 = 128 pixels up.
		m_selectButton = new dalberenButton(m_unpressedSelectTexture, m_dropShadow512x128, ((ScreenHandler.getScreenWidth()*3)/4), Screen.height - (imageHeight/2+textPadding),
		shadowSize, shadowAlpha, shadowOffset);
		m_buttons.Add(m_selectButton);
		m_selectButton.m_scale = scale;
		m_selectButton.m_hitScaleX = 1.1f;
		m_selectButton.m_hitScaleY = 2.0f;
		
		m_backButton = new dalberenButton(m_unpressedBackTexture, m_dropShadow512x128, ((ScreenHandler.getScreenWidth()*1)/4), Screen.height - (imageHeight/2+textPadding),
		shadowSize, shadowAlpha, shadowOffset);
		m_buttons.Add(m_backButton);
		m_backButton.m_scale = scale;
		m_backButton.m_hitScaleX = 1.1f;
		m_backButton.m_hitScaleY = 2.0f;
	}
	
	public override void Enter()
	{
		base.Enter();
		
		m_superCore = SuperCore.instance();
		m_world = m_superCore.getChosenWorld();
		
		// -1 means no world has been chosen yet, so the first world is picked and stored.
		if(m_world == -1)
		{
			m_world = 0;
			m_superCore.setChosenWorld(m_world);
		}
		
		// Restarting each button lets it show again after the RequestExit of an earlier visit.
		foreach(dalberenButton b in m_buttons)
		{
			if(b != null)
			{
				b.Start();
			}
		}
		
		m_returnMenu = null;
		m_active = true;
		m_lastLeftRight 	= 1.0f;
	}
	
	public override BaseMenu Update(float timeDelta)
	{
		base.Update(timeDelta);
		
		BaseMenu result = this;
		
		if(m_active == true)
		{
			
			//Get inputs and transition
			bool transition = false;
			// Set once keyboard or pad input has acted, so button polling is skipped and at most
			// one action happens per frame.
			bool forceLoop = false;
			
			//Back
			if(forceLoop == false)
			{
				bool back = false;
				bool next = false;
				bool previous = false;
				bool select = false;
				
				float leftRight = Input.GetAxis ("Left-Right");
				
				// Steps only when the axis moves from rest (last value within ±0.5) past ±0.5;
				// with last 0.2 and now 0.8 the world advances, with last 0.8 and now 0.9 nothing
				// happens, so holding the stick moves one world.
				if(Mathf.Abs(m_lastLeftRight) <= 0.5f)
				{
					if(leftRight > 0.5f)
					{
						next = true;
					}
					else if(leftRight < -0.5f)
					{
						previous = true;
					}
				}
				m_lastLeftRight = leftRight;
				
				
				select |= Input.GetKeyDown(KeyCode.A);
				select |= Input.GetKeyDown(KeyCode.Z);
				select |= Input.GetKeyDown(KeyCode.X);
				select |= Input.GetKeyDown(KeyCode.C);
				select |= Input.GetKeyDown(KeyCode.V);
				select |= Input.GetKeyDown(KeyCode.B);
				select |= Input.GetKeyDown(KeyCode.N);
				select |= Input.GetKeyDown(KeyCode.M);
				select |= Input.GetKeyDown(KeyCode.Space);
				select |= Input.GetKeyDown(KeyCode.Return);
				select |= Input.GetKeyDown(KeyCode.D);
				
				select |= Input.GetButtonDown("Proceed");
				
				back |= Input.GetButtonDown("Back");
				back |= Input.GetKeyDown(KeyCode.Escape);
				back |= Input.GetKeyDown(KeyCode.Backspace);

				previous |= Input.GetKeyDown(KeyCode.LeftArrow);
				previous |= Input.GetButtonDown("DigitalLeft");
				
				next |= Input.GetKeyDown(KeyCode.RightArrow);
				next |= Input.GetButtonDown("DigitalRight");
				
				// When several inputs arrive in one frame, select beats back, back beats previous
				// and previous beats next.
				if(select == true)
				{
					m_returnMenu = MainMenuSystem.Instance.getLevelSelectMenu();
					
					transition = true;
					forceLoop = true;
				}
				else if(back == true)
				{
					m_returnMenu = MainMenuSystem.Instance.getMainMenu();
					
					transition = true;
					forceLoop = true;
				}
				else if(previous == true)
				{
					// Wraps round: with three worlds, stepping back from 0 gives -1, which becomes
					// 2.
					m_world--;
					if(m_world < 0)
					{
						m_world = LevelHandler.getNumberOfWorlds()-1;
					}
					if(m_world > LevelHandler.getNumberOfWorlds()-1)
					{
						m_world = 0;
					}
					
					m_world = Mathf.Clamp(m_world, 0, LevelHandler.getNumberOfWorlds()-1);
					m_superCore.setChosenWorld(m_world);
					forceLoop = true;
				}
				else if(next == true)
				{
					// Wraps forward: with three worlds, stepping past 2 gives 3, which becomes 0.
					m_world++;
					if(m_world < 0)
					{
						m_world = LevelHandler.getNumberOfWorlds()-1;
					}
					if(m_world > LevelHandler.getNumberOfWorlds()-1)
					{
						m_world = 0;
					}
					
					m_world = Mathf.Clamp(m_world, 0, LevelHandler.getNumberOfWorlds()-1);
					m_superCore.setChosenWorld(m_world);
					forceLoop = true;
				}
			}
			
			if(forceLoop == false)
			{
				// Only the first button reporting a press this frame is handled, because of the
				// break below.
				foreach(dalberenButton button in m_buttons)
				{
					if(button != null)
					{
						if(button.Update(timeDelta) == true)
						{
							if(button == m_nextWorldButton)
							{
								m_world++;
							}
							
							if(button == m_previousWorldButton)
							{
								m_world--;
							}
							
							//Clamp
							if(m_world < 0)
							{
								m_world = LevelHandler.getNumberOfWorlds()-1;
							}
							if(m_world > LevelHandler.getNumberOfWorlds()-1)
							{
								m_world = 0;
							}
							
							// The wrap above, this clamp and the SuperCore write run for every
							// pressed button, so select or back store the unchanged world.
							m_world = Mathf.Clamp(m_world, 0, LevelHandler.getNumberOfWorlds()-1);
							m_superCore.setChosenWorld(m_world);
							
						 	if(button == m_selectButton)
							{
								transition = true;
								m_returnMenu = MainMenuSystem.Instance.getLevelSelectMenu();
							}
							
							
							if(button == m_backButton)
							{
								transition = true;
								m_returnMenu = MainMenuSystem.Instance.getMainMenu();
							}
							
							
							break;
						}
					}
				}
			}
			
			// Every button is asked to exit and the menu goes inactive, so later frames take the
			// branch below until the exit is done.
			if(transition == true)
			{
				foreach(dalberenButton button in m_buttons)
				{
					if(button != null)
					{
						button.RequestExit();
					}
				}
				m_active = false;
			}
		}
		else
		{
			// Buttons keep updating while inactive so their exit can run; once the first one
			// reports inactive, the stored target menu is returned and the system switches to it.
			foreach(dalberenButton button in m_buttons)
			{
				if(button != null)
				{
					button.Update(timeDelta);
				}
			}
			
			if(m_buttons[0].isInactive() == true)
			{
				result = m_returnMenu;
			}
		}
		
		return result;
	}
	
	public override void Draw()
	{
		
		// Every tint in Draw scales by m_baseAlpha, so the whole menu fades together.
		GUI.color = new Color(1.0f,1.0f,1.0f,m_baseAlpha);
		
		float imageScale = m_scale * 0.3f;	
		
		float starWidth = m_starTexture.width * imageScale;
		float starHalfPadding = starWidth * 0.1f;
		
		float starHeight = m_starTexture.height * imageScale;
		
		
		// The skin's shared Label style is changed in place, so each label below sets the font and
		// alignment it needs first.
		GUIStyle labelStyle = GUI.skin.GetStyle("Label");
		labelStyle.alignment = TextAnchor.MiddleCenter;
	    labelStyle.font = m_bigText;
		
		
		// Labels use a full-width box 20% of the screen tall, centred vertically on a height
		// fraction by subtracting half that height.
		float width = Screen.width * 1.0f;
		float height = Screen.height * 0.2f;
		
		// The top bar is 12% of the screen tall, a blank texture at 30% of the base alpha, with
		// the title left-aligned a quarter bar height in.
		float topBarHeight = ScreenHandler.getScreenHeight() * 0.12f;
		
		//Background
		GUI.color = new Color(1.0f,1.0f,1.0f,m_baseAlpha*0.3f);
		GUI.DrawTexture (new Rect (0, 0, Screen.width, topBarHeight), m_blankTexture);
		
		GUI.color = new Color(1.0f,1.0f,1.0f,m_baseAlpha);
		labelStyle.font = m_bigText;
		labelStyle.alignment = TextAnchor.MiddleLeft;
	    GUI.Label(new Rect(topBarHeight * 0.25f, 0, ScreenHandler.getScreenWidth(), topBarHeight), "CHOOSE DIFFICULTY");
		labelStyle.alignment = TextAnchor.MiddleCenter;
		
		GUI.Label(new Rect(ScreenHandler.getScreenWidth()*0.5f - width*0.5f, ScreenHandler.getScreenHeight()*m_difficultyHeight-height*0.5f, width, height), LevelHandler.getWorldName(m_world));
		
		GUI.color = new Color(1.0f,1.0f,1.0f,m_baseAlpha*0.6f);
		labelStyle.font = m_mediumText;
		
		// Only worlds 0 to 2 have a description; any other index draws an empty string.
		string quip = string.Empty;
		if(m_world == 0)
		{
			quip = "For Beginners";
		}
		
		if(m_world == 1)
		{
			quip = "Got Skills?";
		}
		if(m_world == 2)
		{
			quip = "Red Blocks Disqualify You!";
		}
			
	    GUI.Label(new Rect(ScreenHandler.getScreenWidth()*0.5f - width * 0.5f, ScreenHandler.getScreenHeight() * m_difficultyDescriptionHeight - height * 0.5f, width, height), quip);	
		
		GUI.color = new Color(1.0f,1.0f,1.0f,m_baseAlpha);
		
		// Counts levels of the chosen world whose star is complete; the count is shown only when
		// no world time is set.
		int levelCount = LevelHandler.worldGetLevelCount(SuperCore.instance().getChosenWorld());
		
		int count = 0;
		for(int i=0; i<levelCount; i++)
		{
			int levelIndex = LevelHandler.worldGetLevel(SuperCore.instance().getChosenWorld(), i);
			if(SuperCore.instance().getLevelStarComplete(levelIndex) == true)
			{
				count++;
			}
		}
		
		//Part of x worlds
		string quip2 = String.Format("{0} of {1}", m_world+1, 3);
		GUI.color = new Color(1.0f,1.0f,1.0f,m_baseAlpha*0.6f);
		labelStyle.font = m_smallText;
		labelStyle.alignment = TextAnchor.UpperLeft;
	    // Draws the position label built above, e.g. world index 1 reads "2 of 3"; the total is
	    // the literal 3.
	    GUI.Label(new Rect(ScreenHandler.getScreenWidth()*0.025f, ScreenHandler.getScreenHeight() * 0.12f, width, height), quip2);
		
		string quip3 = count + " of " + levelCount + " Levels Completed";

		
		// A time above zero counts as recorded; otherwise "No Time Set" and the completion count
		// take its place.
		float time = SuperCore.instance().getWorldTime(SuperCore.instance().getChosenWorld());
		
		float buttonY = 0.5f;
		
		// Three rows around the middle: caption at 0.44, time at 0.5 and the line below at 0.56 of
		// screen height.
		float timeY = buttonY;
		float talkY = buttonY - 0.06f;
		float talkY2 = buttonY + 0.06f;
		
		labelStyle.font = m_smallText;
		labelStyle.alignment = TextAnchor.MiddleCenter;
		GUI.color = new Color(1.0f,1.0f,1.0f,m_baseAlpha*0.6f);
	    GUI.Label(new Rect(Screen.width*0.5f - width*0.5f, Screen.height*talkY-height*0.5f, width, height), "Total Time");
		
		labelStyle.font = m_bigText;
		if(time > 0.0f)
		{
			string timeText = dalberenUtility.timeToString(time);
			
			GUI.color = new Color(1.0f,1.0f,1.0f,1.0f);
		    GUI.Label(new Rect(Screen.width*0.5f - width*0.5f, Screen.height*timeY-height*0.5f, width, height), timeText);
			
			labelStyle.font = m_smallText;
			GUI.color = new Color(1.0f,1.0f,1.0f,0.6f);
		    GUI.Label(new Rect(Screen.width*0.5f - width*0.5f, Screen.height*talkY2-height*0.5f, width, height), "Beat Best Times To Improve!");
			
			GUI.color = new Color(1.0f,1.0f,1.0f,1.0f);
		}
		else
		{
			GUI.color = new Color(1.0f,1.0f,1.0f,0.8f);
		    GUI.Label(new Rect(Screen.width*0.5f - width*0.5f, Screen.height*timeY-height*0.5f, width, height), "No Time Set");
			
			labelStyle.font = m_smallText;
			GUI.color = new Color(1.0f,1.0f,1.0f,0.6f);
		    GUI.Label(new Rect(Screen.width*0.5f - width*0.5f, Screen.height*talkY2-height*0.5f, width, height), quip3);

			GUI.color = new Color(1.0f,1.0f,1.0f,1.0f);
		}
		
		foreach (dalberenButton button in m_buttons)
		{
			if(button != null)
			{
				button.OnGUI();
			}
		}
	
		//Stars
		float starY = 0.7f;
		//Star 1
		{
			// Three stars in a row, complete, perfect and fastest, separated by starHalfPadding. A
			// 256-pixel star at scale 1 gives starWidth 76.8 and a gap of 7.68, so the left star
			// spans centre-122.88 to centre-46.08, the middle one ±38.4 and the right one
			// centre+46.08 to centre+122.88.
			bool complete = SuperCore.instance().getWorldStarComplete(SuperCore.instance().getChosenWorld());
			
			GUI.color = new Color(1.0f,1.0f,1.0f,1.0f);
			Texture active = null;
			if(complete == true)
			{
				active = m_starTexture;
			}
			else
			{
				active = m_starMissingTexture;
			}
			float starX = ScreenHandler.getScreenWidth() * 0.5f - starWidth*0.5f - starHalfPadding - starWidth;
			float startY = ScreenHandler.getScreenHeight() * starY - starHeight*0.5f;
			Rect starRect = new Rect(starX, startY, starWidth, starHeight);
			GUI.DrawTexture(starRect, active, ScaleMode.StretchToFill, true, 0.0f);
			
			
			//Star text
			if(complete == true)
			{
				GUI.color = new Color(1.0f,1.0f,1.0f,1.0f);
			}
			else
			{
				// Unearned labels draw at 40% alpha while the star itself uses the missing
				// texture.
				GUI.color = new Color(1.0f,1.0f,1.0f,0.4f);
			}
			Texture texture = MainMenuSystem.Instance.g_activeCompleteTexture;
			
			float textWidth = texture.width*m_scale;
			float textHeight = texture.height*m_scale;
			// Centres the label under its star: the left star's centre is centre - starWidth -
			// starHalfPadding, e.g. centre - 84.48 in the example above.
			float textX = ScreenHandler.getScreenWidth() * 0.5f - starWidth - starHalfPadding - textWidth*0.5f;
			// The label's top sits 16 scaled pixels below the star's bottom edge.
			float textY = ScreenHandler.getScreenHeight() * starY + starHeight*0.5f + 16*m_scale;
			Rect textRect = new Rect(textX, textY, textWidth, textHeight);
			GUI.DrawTexture(textRect, texture, ScaleMode.StretchToFill, true, 0.0f);
		}
		
		//Star 2
		{
			// The middle star shows the perfect state and is centred on the screen.
			bool complete = SuperCore.instance().getWorldStarPerfect(SuperCore.instance().getChosenWorld());

			GUI.color = new Color(1.0f,1.0f,1.0f,1.0f);
			Texture active = null;
			if(complete == true)
			{
				active = m_starTexture;
			}
			else
			{
				active = m_starMissingTexture;
			}
			float starX = ScreenHandler.getScreenWidth() * 0.5f - starWidth*0.5f;
			float startY = ScreenHandler.getScreenHeight() * starY - starHeight*0.5f;
			Rect starRect = new Rect(starX, startY, starWidth, starHeight);
			GUI.DrawTexture(starRect, active, ScaleMode.StretchToFill, true, 0.0f);
			
			
			//Star text
			if(complete == true)
			{
				GUI.color = new Color(1.0f,1.0f,1.0f,1.0f);
			}
			else
			{
				GUI.color = new Color(1.0f,1.0f,1.0f,0.4f);
			}
			Texture texture = MainMenuSystem.Instance.g_activePerfectTexture;
			
			float textWidth = texture.width*m_scale;
			float textHeight = texture.height*m_scale;
			float textX = ScreenHandler.getScreenWidth() * 0.5f - textWidth*0.5f;
			float textY = ScreenHandler.getScreenHeight() * starY + starHeight*0.5f + 16*m_scale;
			Rect textRect = new Rect(textX, textY, textWidth, textHeight);
			GUI.DrawTexture(textRect, texture, ScaleMode.StretchToFill, true, 0.0f);
		}
		
		//Star 3
		{
			// The right star shows the fastest state, mirroring the left one.
			bool complete = SuperCore.instance().getWorldStarFastest(SuperCore.instance().getChosenWorld());
	
			GUI.color = new Color(1.0f,1.0f,1.0f,1.0f);
			Texture active = null;
			if(complete == true)
			{
				active = m_starTexture;
			}
			else
			{
				active = m_starMissingTexture;
			}
			float starX = ScreenHandler.getScreenWidth() * 0.5f + starWidth*0.5f + starHalfPadding;
			float startY = ScreenHandler.getScreenHeight() * starY - starHeight*0.5f;
			Rect starRect = new Rect(starX, startY, starWidth, starHeight);
			GUI.DrawTexture(starRect, active, ScaleMode.StretchToFill, true, 0.0f);
			
			
			//Star text
			if(complete == true)
			{
				GUI.color = new Color(1.0f,1.0f,1.0f,1.0f);
			}
			else
			{
				GUI.color = new Color(1.0f,1.0f,1.0f,0.4f);
			}
			Texture texture = MainMenuSystem.Instance.g_activeFastTexture;
			
			float textWidth = texture.width*m_scale;
			float textHeight = texture.height*m_scale;
			float textX = ScreenHandler.getScreenWidth() * 0.5f + starWidth + starHalfPadding - textWidth*0.5f;
			float textY = ScreenHandler.getScreenHeight() * starY + starHeight*0.5f + 16*m_scale;
			Rect textRect = new Rect(textX, textY, textWidth, textHeight);
			GUI.DrawTexture(textRect, texture, ScaleMode.StretchToFill, true, 0.0f);
		}
		
		// Reset so GUI drawn after this menu isn't tinted by the last alpha.
		GUI.color = new Color(1.0f,1.0f,1.0f,1.0f);
	}
}
