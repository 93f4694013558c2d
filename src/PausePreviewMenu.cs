/*
 * Shows a pause-time preview of the chosen level: a top info bar with the world name, one-based
 * level number, level name, target and best times and three star icons, plus an exit button and,
 * for playable levels only, a play button near the bottom. Initialise loads fonts and builds the
 * buttons, and must run before Enter, which caches the level name and star flags and starts each
 * button. Update polls keyboard and pad input first and only updates the buttons when no key was
 * consumed. Play and exit both report to GameMonitorScript, and play also asks SuperCore for play
 * mode.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PausePreviewMenu : BaseMenu
{
	/// <summary>
	/// Screen scale from ScreenHandler, read in Initialise and reused for button sizes, text
	/// offsets and star sizes.
	/// </summary>
	private float m_scale = 1;

	private Texture m_dropShadow512x128;
	private Texture m_blankTexture;

	private dalberenButton m_exitButton;
	private dalberenButton m_playButton;

	private string m_difficultyName = string.Empty;
	private string m_levelName = string.Empty;

	/// <summary>
	/// Buttons in creation order: play first when the level is playable, then exit. Update and Draw
	/// walk this list, and the inactive branch of Update polls m_buttons[0].
	/// </summary>
	private List<dalberenButton> m_buttons;

	private bool m_active;

	/// <summary>
	/// Menu handed back from Update once the buttons finish exiting; Enter resets it to null.
	/// </summary>
	private BaseMenu m_returnMenu;

    private GameMonitorScript m_gameMonitorScript;

	private Font m_bigText;
	private Font m_mediumText;
	private Font m_smallText;

	private Texture m_starTexture;
	private Texture m_starMissingTexture;

	/// <summary>
	/// Star flags copied from SuperCore in Enter, so the bar shows the values held when the menu
	/// was entered.
	/// </summary>
	private bool m_starComplete;
	private bool m_starPerfect;
	private bool m_starFast;

	/// <summary>
	/// Picks fonts by screen type (20/30/40 on small screens, 40/60/80 on large, 30/40/60
	/// otherwise), takes shared textures and the GameMonitor component, and creates the buttons. It
	/// replaces m_buttons, so a second call drops the earlier buttons.
	/// </summary>
	public override void Initialise ()
	{
		ScreenHandler.poke();

		m_scale = ScreenHandler.getScale();
		
		// fonts
		if(ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
		{
			m_bigText = Resources.Load("Fonts/Asap40/Asap40") as Font;
			m_mediumText = Resources.Load("Fonts/Asap30/Asap30") as Font;
			m_smallText = Resources.Load("Fonts/Asap20/Asap20") as Font;
		}
		else if(ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge)
		{
			m_bigText = Resources.Load("Fonts/Asap80/Asap80") as Font;
			m_mediumText = Resources.Load("Fonts/Asap60/Asap60") as Font;
			m_smallText = Resources.Load("Fonts/Asap40/Asap40") as Font;
		}
		else
		{
			m_bigText = Resources.Load("Fonts/Asap60/Asap60") as Font;
			m_mediumText = Resources.Load("Fonts/Asap40/Asap40") as Font;
			m_smallText = Resources.Load("Fonts/Asap30/Asap30") as Font;
		}

        // Found by object name; Find returns null when no object is named GameMonitor, and the
        // GetComponent call then throws.
        m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;

		m_dropShadow512x128 = PauseMenuSystem.Instance.g_dropShadow512x128;
		m_blankTexture = PauseMenuSystem.Instance.g_blankTexture;

		m_buttons = new List<dalberenButton>();

		float scale = ScreenHandler.getScale();

		// button margin and drop shadow
		int margin = (int)(64 * scale);
		// Shadow size and offset scale with the screen, while the 0.3 alpha stays fixed.
		int shadowSize = (int)(16 * scale);
		int shadowOffset = (int) (8 * scale);
		float shadowAlpha = 0.3f;

		// Height comes from the results menu's next-level texture rather than the play or exit
		// textures, then is scaled; both buttons share the resulting vertical position.
		float buttonHeight = (float)ResultsMenuSystem.Instance.g_nextLVLUnpressedTexture.height;
		buttonHeight *= m_scale;

		// play button
		if(SuperCore.instance().isPlayableLevel())
		{
			// Placed at three quarters of the width and at screen height minus half a button minus
			// the margin; e.g. scale 1, a 128-pixel texture and a 720-pixel screen give y = 720 −
			// 64 − 64 = 592.
			m_playButton = new dalberenButton(PauseMenuSystem.Instance.g_playUnpressedTexture, m_dropShadow512x128, (Screen.width * 3) / 4, (int)(ScreenHandler.getScreenHeight() - buttonHeight * 0.5f - margin), shadowSize, shadowAlpha, shadowOffset);
			m_buttons.Add(m_playButton);
			m_playButton.m_scale = m_scale;
			m_playButton.m_hitScaleX = 1.1f;
			m_playButton.m_hitScaleY = 2.0f;
		}
		else
		{
			// No play button here also turns off the keyboard continue keys in Update.
			m_playButton = null;
		}

		// exit button
		m_exitButton = new dalberenButton(PauseMenuSystem.Instance.g_exitUnpressedTexture, m_dropShadow512x128, (Screen.width * 1) / 4, (int)(ScreenHandler.getScreenHeight() - buttonHeight * 0.5f - margin), shadowSize, shadowAlpha, shadowOffset);
		// Exit uses the same y at a quarter of the width; it is m_buttons[0] only when there is no
		// play button.
		m_buttons.Add(m_exitButton);
		m_exitButton.m_scale = m_scale;
		m_exitButton.m_hitScaleX = 1.1f;
		m_exitButton.m_hitScaleY = 2.0f;

		m_starTexture = ResultsMenuSystem.Instance.g_starTexture;
		m_starMissingTexture = ResultsMenuSystem.Instance.g_starMissingTexture;
	}

	/// <summary>
	/// Reads the chosen world and level from SuperCore on every entry, so the text and stars follow
	/// the current choice.
	/// </summary>
	public override void Enter()
	{
		base.Enter();

		// retrieve the level data
		string levelName = SuperCore.instance().getChosenLevelName();
		// The world name serves as the difficulty label in the info bar.
		string difficultyName = LevelHandler.getWorldName(SuperCore.instance().getChosenWorld());
		bool starComplete = SuperCore.instance().getLevelStarComplete(SuperCore.instance().getChosenLevel());
		bool starPerfect = SuperCore.instance().getLevelStarPerfect(SuperCore.instance().getChosenLevel());
		bool starFast = SuperCore.instance().getLevelStarFastest(SuperCore.instance().getChosenLevel());

		m_levelName = levelName;
		m_difficultyName = difficultyName;

		m_starComplete = starComplete;
		m_starPerfect = starPerfect;
		m_starFast = starFast;

		// start all buttons
		foreach(dalberenButton button in m_buttons)
		{
			if(button != null)
			{
				button.Start();
			}
		}

		// Clears any earlier target menu and reopens input handling.
		m_returnMenu = null;

		m_active = true;
	}

	/// <summary>
	/// Returns this while the menu stays current; only the inactive branch can return anything
	/// else.
	/// </summary>
	public override BaseMenu Update(float timeDelta)
	{
		base.Update(timeDelta);

		BaseMenu res = this;

		// standard UI
		if(m_active)
		{
			bool exitMenu = false;

			bool componentConsumedInput = false;

			// external input cancel
			if(!componentConsumedInput)
			{
				bool exitInput = false;
				bool continueInput = false;

				bool leftInput = false;
				bool rightInput = false;

				// Continue keys are read only when a play button exists, so on non-playable levels
				// keys and pad can only exit.
				if(m_playButton != null)
				{
					continueInput |= Input.GetButtonDown("Proceed");

					continueInput |= Input.GetKeyDown(KeyCode.A);
					continueInput |= Input.GetKeyDown(KeyCode.Z);
					continueInput |= Input.GetKeyDown(KeyCode.X);
					continueInput |= Input.GetKeyDown(KeyCode.C);
					continueInput |= Input.GetKeyDown(KeyCode.V);
					continueInput |= Input.GetKeyDown(KeyCode.B);
					continueInput |= Input.GetKeyDown(KeyCode.N);
					continueInput |= Input.GetKeyDown(KeyCode.M);
					continueInput |= Input.GetKeyDown(KeyCode.Space);
					continueInput |= Input.GetKeyDown(KeyCode.Return);
					continueInput |= Input.GetKeyDown(KeyCode.D);
				}
				exitInput |= Input.GetButtonDown("Back");

				exitInput |= Input.GetKeyDown(KeyCode.Escape);
				exitInput |= Input.GetKeyDown(KeyCode.Backspace);

				leftInput |= Input.GetKeyDown(KeyCode.LeftArrow);
				rightInput |= Input.GetKeyDown(KeyCode.RightArrow);

				// Continue is checked first, so a continue key and Escape in the same frame
				// restart rather than exit. A consumed key keeps the buttons from updating this
				// frame.
				if(continueInput)
				{
					SuperCore.instance().requestPlayMode();
                    m_gameMonitorScript.notifyRestart();


					componentConsumedInput = true;
				}
				else if(exitInput)
				{
					m_gameMonitorScript.notifyExit();

					componentConsumedInput = true;
				}
			}

			// button go
			if(!componentConsumedInput)
			{
				// Buttons update in list order, and a true from a button's Update counts as a
				// press.
				foreach(dalberenButton button in m_buttons)
				{
					if(button != null)
					{
						if(button.Update(timeDelta))
						{
							if(button == m_playButton)
							{
								SuperCore.instance().requestPlayMode();
                                m_gameMonitorScript.notifyRestart();
							}
							else if(button == m_exitButton)
							{
                                m_gameMonitorScript.notifyExit();
							}
						
							// Stops at the first pressed button, so at most one action runs per
							// frame and later buttons skip this frame's update.
							break;
						}
					}
				}
			}

			// kick off exiting
			if(exitMenu)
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
			// buttons want to exit
			foreach(dalberenButton button in m_buttons)
			{
				if(button != null)
				{
					// While inactive, the buttons keep updating and the menu returns m_returnMenu
					// once m_buttons[0] (the play button when one exists, else exit) reports
					// inactive.
					button.Update(timeDelta);
				}
			}

			// poll for exited - helper buttons exit at the same time anyhow
			if(m_buttons[0].isInactive())
			{
				// menu exit
				res = m_returnMenu;
			}
		}
		
		return res;
	}

	/// <summary>
	/// Buttons are drawn before the info bar, so the bar paints over any button it overlaps.
	/// </summary>
	public override void Draw()
	{				
		// buttons
		foreach(dalberenButton button in m_buttons)
		{
			if(button != null)
			{
				button.OnGUI();
			}
		}

		// environment stuff
		DrawInfoBar();
	}

	/// <summary>
	/// Draws a black band at 60% alpha from 50% to 75% of the screen height, with a title at 55%
	/// and a sub-title at 62%. Each line is drawn first in black 2 pixels lower, then in white on
	/// top, to give a shadow.
	/// </summary>
	private void DrawWebLockedMessage()
	{
		// fade
		float alpha = 1;

		// text styles
		GUIStyle gs = GUI.skin.GetStyle("Label");
		// The Label style comes from GUI.skin and is changed in place, so its font and alignment
		// carry over to later labels.
		gs.alignment = TextAnchor.UpperLeft;

		// big heading text
		gs.font = m_bigText;
		float width = ScreenHandler.getScreenWidth() * 1;
		float fontHeightBig = gs.lineHeight;
		
		float posY = 0 * m_scale;
		
		float bodyBufferX = 20 * m_scale;
		
		float initialX = bodyBufferX;
		float currentX = initialX;
		float currentY = posY;

		// medium text
		gs.font = m_smallText;

		// draw background faded quad - black quad, alpha 60%
		GUI.color = new Color(0.0f, 0.0f, 0.0f, alpha * 0.6f);
		GUI.DrawTexture(new Rect(0, ScreenHandler.getScreenHeight() * 0.5f, Screen.width, ScreenHandler.getScreenHeight() * 0.25f), m_blankTexture, ScaleMode.StretchToFill);

		// locked title
		currentX = ScreenHandler.getScreenWidth() * 0;
		currentY = ScreenHandler.getScreenHeight() * 0.55f;
		string levelLocked = "Level Locked!!";
		string levelDetails = "Buy soon on iOS/Android/PC/Mac/OUYA!!";
		
		// title shadow
		gs.font = m_bigText;;
		gs.alignment = TextAnchor.MiddleCenter;
		GUI.color = new Color(0.0f, 0.0f, 0.0f, alpha);
		GUI.Label (new Rect(currentX, currentY + 2, width, fontHeightBig), levelLocked);
		
		// title
		GUI.color = new Color(1.0f, 1.0f, 1.0f, alpha);
		GUI.Label (new Rect(currentX, currentY, width, fontHeightBig), levelLocked);

		// sub-title
		currentX = ScreenHandler.getScreenWidth() * 0;
		currentY = ScreenHandler.getScreenHeight() * 0.62f;

		// sub-title shadow
		gs.font = m_mediumText;
		gs.alignment = TextAnchor.MiddleCenter;
		GUI.color = new Color(0.0f, 0.0f, 0.0f, alpha);
		GUI.Label (new Rect(currentX, currentY + 2, width, fontHeightBig), levelDetails);
		
		// sub-title
		GUI.color = new Color(1.0f, 1.0f, 1.0f, alpha);
		GUI.Label (new Rect(currentX, currentY, width, fontHeightBig), levelDetails);
	}

	/// <summary>
	/// Draws a dark strip 6% of the screen tall across the top, holding one line of level text on
	/// the left and three stars on the right, all sliding down together from above.
	/// </summary>
	private void DrawInfoBar()
	{
		float alpha = 1;
		float textAlpha = 1;

		// slide effect

		// fade in the background at the end to account for the movement of the 3d helis through it
		float fadeInEnd = 0.6f;
		// Reaches 1 when m_baseTimer reaches 0.6 and stays clamped there.
		float fadeIn = m_baseTimer / fadeInEnd;
		fadeIn = Mathf.Clamp(fadeIn, 0, 1);

		// Offset runs from −10% of the screen height up to 0; e.g. height 720 with m_baseTimer 0.3
		// gives fadeIn 0.5, so the bar is drawn 36 pixels higher.
		float posY = (1 - fadeIn) * ScreenHandler.getScreenHeight() * -0.1f;

		// draw background faded quad
		float barHeight = ScreenHandler.getScreenHeight() * 0.06f;
		GUI.color = new Color(0.0f, 0.0f, 0.0f, alpha * 0.3f); // black quad, alpha 30% - up from 25 on ipad
		GUI.DrawTexture(new Rect(0, 0 + posY, Screen.width, barHeight), ResultsMenuSystem.Instance.g_blankTexture, ScaleMode.StretchToFill);
		
		// heading text
		GUIStyle gs = GUI.skin.GetStyle("Label");
		gs.alignment = TextAnchor.UpperLeft;
		
		// big heading text
		gs.font = m_bigText;

		float width = ScreenHandler.getScreenWidth() * 1;
		
		float posX = 0 * m_scale;

		// The index is zero-based within the world, so one is added for display.
		int levelIndex = LevelHandler.worldGetLevelIndex(SuperCore.instance().getChosenWorld(), SuperCore.instance().getChosenLevel()) + 1;

		string timeText = dalberenUtility.timeToString(SuperCore.instance().getLevelTargetTime());

		float levelTime = SuperCore.instance().getLevelTime(SuperCore.instance().getChosenLevel());
		// A stored time of zero or less shows as NOT SET.
		string levelBestTimeText = levelTime > 0 ? dalberenUtility.timeToString(levelTime) : "NOT SET";
		string currentString = m_difficultyName + " " + levelIndex +  "  /  " + m_levelName + "  /  TARGET: " + timeText + "  /  BEST: " + levelBestTimeText + "";

		float currentX = posX;

		// small heading text
		gs.font = m_smallText;

		gs.font = m_smallText;
		currentX = 0;
		gs.alignment = TextAnchor.MiddleLeft;

		// small heading text
		GUI.color = new Color(1.0f, 1.0f, 1.0f, textAlpha);
		// Text starts a third of a bar height from the left edge, and its top follows posY because
		// currentX is 0 here.
		GUI.Label (new Rect(barHeight * 0.33f, currentX + posY, width, barHeight), currentString);

		// Stars are drawn at 8% of their texture size times the screen scale, spaced by 10% of a
		// star width and kept 10 scaled pixels from the right edge.
		float starScale = m_scale * 0.08f;
		float buffer = m_scale * 10.0f;
		float textureWidth = m_starTexture.width * starScale;
		float bufferTexture = textureWidth * 0.1f;
		float textureHeight = m_starTexture.height * starScale;

		GUI.color = new Color(1.0f, 1.0f, 1.0f, textAlpha);

		gs.font = m_bigText;

		bool starComplete = m_starComplete;

		// complete star icon
		GUI.color = new Color(1, 1, 1, textAlpha);
		Texture completeTexture = null;
		if(starComplete)
		{
			completeTexture = m_starTexture;
		}
		else
		{
			completeTexture = m_starMissingTexture;
		}
		// Complete is leftmost, two stars and two gaps left of the fast star. For example, scale
		// 1, a 512-pixel star and width 1280 give a star width of 40.96 and a gap of about 4.1, so
		// fast sits at 1229.0, perfect at 1184.0 and complete at 1138.9; each y centres the star
		// in the bar.
		float completeX = ScreenHandler.getScreenWidth() - buffer - textureWidth - bufferTexture - textureWidth - bufferTexture - textureWidth;
		float completeY = barHeight * 0.5f - textureHeight * 0.5f;
		Rect completeRect = new Rect(completeX, completeY + posY, textureWidth, textureHeight);
		GUI.DrawTexture(completeRect, completeTexture, ScaleMode.StretchToFill, true);

		bool starPerfect = m_starPerfect;
		
		// perfect star icon
		GUI.color = new Color(1, 1, 1, textAlpha);
		Texture perfectTexture = null;
		if(starPerfect)
		{
			perfectTexture = m_starTexture;
		}
		else
		{
			perfectTexture = m_starMissingTexture;
		}
		float perfectX = ScreenHandler.getScreenWidth() - buffer - textureWidth - bufferTexture - textureWidth;
		float perfectY = barHeight * 0.5f - textureHeight * 0.5f;
		Rect perfectRect = new Rect(perfectX, perfectY + posY, textureWidth, textureHeight);
		GUI.DrawTexture(perfectRect, perfectTexture, ScaleMode.StretchToFill, true);
		
		bool starFast = m_starFast;
		
		// fast star icon
		GUI.color = new Color(1, 1, 1, textAlpha);
		Texture fastTexture = null;
		if(starFast)
		{
			fastTexture = m_starTexture;
		}
		else
		{
			fastTexture = m_starMissingTexture;
		}
		float fastX = ScreenHandler.getScreenWidth() - buffer - textureWidth;
		float fastY = barHeight * 0.5f - textureHeight * 0.5f;
		Rect fastRect = new Rect(fastX, fastY + posY, textureWidth, textureHeight);
		GUI.DrawTexture(fastRect, fastTexture, ScaleMode.StretchToFill, true);
	}
}
