/*
 * A star-award screen: it loads fonts for the screen type, builds one button, and on Enter
 * restarts the star particles, plays the award sound and lowers the music to 0.3. Update grows the
 * earned stars' scale values and waits for a listed key, the "Proceed" input or a button press. It
 * then picks the next menu (the perfect-star menu if that star was earned, otherwise the results
 * menu), asks the buttons to exit and goes inactive. While inactive it keeps updating the buttons
 * and returns the chosen menu once the first button is inactive. Draw animates the backdrop, title
 * and star from curves driven by m_baseTimer. Initialise must run before Enter, Update or Draw,
 * because it creates m_buttons and loads the fonts and textures.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ResultsLevelStarMenu : BaseMenu
{
	/// <summary>
	/// The only button added to m_buttons, so its press is the only button-driven way off this
	/// screen.
	/// </summary>
	dalberenButton m_coolButton;
	List<dalberenButton> m_buttons;

	/// <summary>
	/// True from Enter until an exit is chosen; it switches Update between reading input and
	/// waiting for the exit animation.
	/// </summary>
	bool m_active;

	/// <summary>
	/// The menu Update returns once the exit animation ends; Enter clears it to null.
	/// </summary>
	BaseMenu m_returnMenu;

	Font m_bigText;
	Font m_mediumText;
	Font m_smallText;

	
	Texture m_starTexture;
	float m_scale = 1.0f;
	
	/// <summary>
	/// Per-star grow values in the range 0 to 1: Enter resets an earned star's value to 0, and
	/// Update raises all three back to 1.
	/// </summary>
	float m_completeScale = 1.0f;
	float m_perfectScale = 1.0f;
	float m_fastScale = 1.0f;

	Texture m_dropShadow512x128 = null;

	GameObject m_starParticleGO = null;
	ParticleSystem m_starParticleSystem = null;
	
	public ResultsLevelStarMenu()
	{
		
	}
	
	public override void Initialise()
	{
		ScreenHandler.poke();
		m_scale = ScreenHandler.getScale();

		// Font tiers are 40/30/20 on small screens, 80/60/40 on large screens and 60/40/30
		// otherwise.
		if(ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
		{
			m_bigText = (Font)Resources.Load("Fonts/Asap40/Asap40");
			m_mediumText = (Font)Resources.Load("Fonts/Asap30/Asap30");
			m_smallText = (Font)Resources.Load("Fonts/Asap20/Asap20");
		}
		else if(ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge)
		{
			m_bigText = (Font)Resources.Load("Fonts/Asap80/Asap80");
			m_mediumText = (Font)Resources.Load("Fonts/Asap60/Asap60");
			m_smallText = (Font)Resources.Load("Fonts/Asap40/Asap40");
		}
		else
		{
			m_bigText = (Font)Resources.Load("Fonts/Asap60/Asap60");
			m_mediumText = (Font)Resources.Load("Fonts/Asap40/Asap40");
			m_smallText = (Font)Resources.Load("Fonts/Asap30/Asap30");
		}

		m_dropShadow512x128 = ResultsMenuSystem.Instance.g_dropShadow512x128;
		
		// The particle object is found by tag; if none exists, every particle step below is
		// skipped.
		m_starParticleGO = GameObject.FindGameObjectWithTag("StarParticleSystem");
		if(m_starParticleGO)
		{
			m_starParticleSystem = m_starParticleGO.GetComponent<ParticleSystem>();
		}

		m_buttons = new List<dalberenButton>();
		
		// At scale 1.5, spacing is 96, shadow size 24 and shadow offset 12.
		int spacing = (int)(64 * m_scale);
		
		int shadowSize = (int)(16 * m_scale);
		int shadowOffset = (int)(8 * m_scale);
		float shadowAlpha = 0.3f;
		float buttonImageHeight = ResultsMenuSystem.Instance.g_nextLVLUnpressedTexture.height;
		buttonImageHeight *= m_scale;
		// The centre sits at three quarters of the width, one spacing plus half the scaled button
		// height above the bottom; a 1080-high screen with a 128-pixel texture at scale 1 gives y
		// = 1080 - 64 - 64 = 952.
		m_coolButton = new dalberenButton(ResultsMenuSystem.Instance.g_coolUnpressedTexture,
			m_dropShadow512x128,
			(ScreenHandler.getScreenWidth() * 3 / 4), (int)(ScreenHandler.getScreenHeight() - buttonImageHeight * 0.5f - spacing * 1),
			shadowSize, shadowAlpha, shadowOffset);
		m_buttons.Add(m_coolButton);
		
		m_coolButton.m_scale = m_scale;
		// The hit area is widened by 1.1 and doubled in height relative to the drawn image.
		m_coolButton.m_hitScaleX = 1.1f;
		m_coolButton.m_hitScaleY = 2.0f;
		m_coolButton.SetSpawnDelay(0.6f);
		
		m_starTexture = ResultsMenuSystem.Instance.g_starTexture;
	}
	
	public override void Enter()
	{
		base.Enter();
		
		foreach(dalberenButton button in m_buttons)
		{
			if(button != null)
			{
				button.Start();
			}
		}
		
		// Cleared so that a choice left from an earlier showing cannot be returned.
		m_returnMenu = null;

		// Only earned stars restart from 0 so they grow in; the others keep their current value.
		if(SuperCore.instance().didLastEarnCompleteStar())
		{
			m_completeScale = 0.0f;
		}
		if(SuperCore.instance().didLastEarnPerfectStar())
		{
			m_perfectScale = 0.0f;
		}
		if(SuperCore.instance().didLastEarnFastStar())
		{
			m_fastScale = 0.0f;
		}
		

		//particle system
		if(m_starParticleSystem)
		{
			// Stop and Clear before Play, so the effect restarts from empty each time the screen
			// is entered.
			m_starParticleSystem.Stop();
			m_starParticleSystem.Clear();
			m_starParticleSystem.Play();
		}

		//audio
		if(ResultsMenuSystem.Instance.g_awardStingGO)
		{
			ResultsMenuSystem.Instance.g_awardStingGO.audio.Play();
		}
		// Exit restores the music volume to 1.0.
		LevelMusicManagerScript.instance.SetVolume(0.3f);


		m_active = true;
	}
	
	public override void Exit()
	{
		if(m_starParticleSystem)
		{
			m_starParticleSystem.Stop();
			m_starParticleSystem.Clear();
		}
		if(ResultsMenuSystem.Instance.g_awardStingGO)
		{
			ResultsMenuSystem.Instance.g_awardStingGO.audio.Stop();
		}

		LevelMusicManagerScript.instance.SetVolume(1.0f);
	}
	
	public override BaseMenu Update(float timeDelta)
	{
		base.Update(timeDelta);
		
		BaseMenu retMenu = this;
		
		if(m_starParticleSystem)
		{
			// Advances the particles by hand with the frame delta, including child systems and
			// without restarting them.
			m_starParticleSystem.Simulate(timeDelta, true, false);
		}

		if(m_active)
		{
			// At 1.5 per second, a value reset to 0 reaches 0.6 after 0.4 s and is clamped at 1
			// from about 0.67 s on.
			m_completeScale += timeDelta * 1.5f;
			m_perfectScale += timeDelta * 1.5f;
			m_fastScale += timeDelta * 1.5f;
			m_completeScale = Mathf.Clamp(m_completeScale, 0.0f, 1.0f);
			m_perfectScale = Mathf.Clamp(m_perfectScale, 0.0f, 1.0f);
			m_fastScale = Mathf.Clamp(m_fastScale, 0.0f, 1.0f);

			bool exitStatus = false;
			// Set when a key has already chosen the exit, so the button loop is skipped for that
			// frame.
			bool quickMenuClick = false;

			//keyboard quick choice
			if(!quickMenuClick)
			{
				//arrows
				bool key_left = Input.GetKeyDown(KeyCode.LeftArrow);
				bool key_right = Input.GetKeyDown(KeyCode.RightArrow);

				//letters
				bool key_a = Input.GetKeyDown(KeyCode.A);
				bool key_z = Input.GetKeyDown(KeyCode.Z);
				bool key_x = Input.GetKeyDown(KeyCode.X);
				bool key_c = Input.GetKeyDown(KeyCode.C);
				bool key_v = Input.GetKeyDown(KeyCode.V);
				bool key_b = Input.GetKeyDown(KeyCode.B);
				bool key_n = Input.GetKeyDown(KeyCode.N);
				bool key_m = Input.GetKeyDown(KeyCode.M);

				bool key_space = Input.GetKeyDown(KeyCode.Space);
				bool key_enter = Input.GetKeyDown(KeyCode.Return);
				bool key_d = Input.GetKeyDown(KeyCode.D);
				//proceed
				bool option_proceed = Input.GetButtonDown("Proceed");				
				
				// A press of any of these keys chooses the next menu exactly as the button would.
				if(key_left || key_right || key_a || key_z || key_x || key_c || key_v || key_b || key_n || key_m || key_space || key_enter || key_d || option_proceed)
				{
					if(SuperCore.instance().didLastEarnPerfectStar())
					{
						m_returnMenu = ResultsMenuSystem.Instance.getResultsPerfectStarMenu();
					}
					else
					{
						m_returnMenu = ResultsMenuSystem.Instance.getResultsMenu();
					}
					exitStatus = true;
					quickMenuClick = true;
				}
			}

			if(!quickMenuClick)
			{
				foreach(dalberenButton button in m_buttons)
				{
					if(button != null)
					{
						// A true return counts as a press; the break stops at the first such
						// button.
						if(button.Update(timeDelta))
						{
							if(button == m_coolButton)
							{
								if(SuperCore.instance().didLastEarnPerfectStar())
								{
									m_returnMenu = ResultsMenuSystem.Instance.getResultsPerfectStarMenu();
								}
								else
								{
									m_returnMenu = ResultsMenuSystem.Instance.getResultsMenu();
								}
							}

							exitStatus = true;
							break;
						}
					}
				}
			}

			if(exitStatus)
			{
				// Every button is asked to exit, and clearing m_active sends later frames to the
				// waiting branch.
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
			// Buttons keep updating so their exit animation can play out.
			foreach(dalberenButton button in m_buttons)
			{
				if(button != null)
				{
					button.Update(timeDelta);
				}
			}
			
			//check if exit complete
			if(m_buttons[0].isInactive())
			{
				// Only the first button's state decides when the exit has finished.
				retMenu = m_returnMenu;
			}
		}
		
		
		// Returning this keeps the screen current.
		return retMenu;
	}
	
	public override void Draw()
	{
		//time
		float starScale = ResultsMenuSystem.Instance.m_starAppearCurve.Evaluate(m_baseTimer);
		// The alpha curve is read at twice the timer, so the fade runs at double speed compared
		// with the scale curve.
		float alpha = ResultsMenuSystem.Instance.m_starAppearAlphaCurve.Evaluate(m_baseTimer*2.0f);
		
		float midVal = m_baseTimer;
		midVal = dalberenUtility.easeIn(midVal, 0.0f, 1.0f, 0.6f);
		// The backdrop darkens up to 0.3 alpha, following the eased timer.
		GUI.color = new Color(0.0f, 0.0f, 0.0f, 0.3f * midVal);
		GUI.DrawTexture(new Rect(0.0f, 0.0f, (float)Screen.width, (float)Screen.height),
		                ResultsMenuSystem.Instance.g_blankTexture,
		                ScaleMode.StretchToFill, true, 0.0f);
		
		float uSclFactor = m_scale;
		uSclFactor *= 1.0f;
		
		// This is the shared skin's Label style changed in place, so its font and alignment carry
		// over to later Label calls.
		GUIStyle skinStyle = GUI.skin.GetStyle("Label");
		skinStyle.alignment = TextAnchor.MiddleCenter;
		skinStyle.font = m_bigText;
		float titleWidth = m_starTexture.width * uSclFactor;
		float titleHeight = m_starTexture.height * uSclFactor;
		float labelresultsWidth = Screen.width * 1.0f;
		float labelresultsHeight = Screen.height * 0.2f;
		float titleMove = ResultsMenuSystem.Instance.m_titleAppearCurve.Evaluate(m_baseTimer);
		// A curve value of 1 on a 1080-high screen moves the title up by 216 pixels.
		titleMove *= Screen.height * -0.2f;
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f * alpha);
		GUI.Label(new Rect(0.0f, 0.0f + titleMove, labelresultsWidth, labelresultsHeight), "You Got The Level Star!!");
		

		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f * alpha);
		skinStyle.font = m_mediumText;
		GUI.Label(new Rect(0.0f, Screen.height * 0.1f + titleMove, labelresultsWidth, labelresultsHeight), "Nice One!");
		
		// The star rectangle stays centred as starScale changes; a 256-pixel texture at scale 1
		// and starScale 0.5 on a 1920-wide screen gives width 128 and x = 960 - 64 = 896.
		float titleX = ScreenHandler.getScreenWidth() * 0.5f - (titleWidth * 0.5f) * starScale;
		float titleY = ScreenHandler.getScreenHeight() * 0.5f - (titleHeight * 0.5f) * starScale;
		Rect starPos = new Rect(titleX, titleY, titleWidth * starScale, titleHeight * starScale);
		GUI.color = new Color(1.0f, 1.0f, 1.0f, alpha);
		GUI.DrawTexture(starPos, m_starTexture, ScaleMode.StretchToFill, true);
		
		foreach(dalberenButton button in m_buttons)
		{
			if(button != null)
			{
				// Buttons are drawn last, so they appear over the star.
				button.OnGUI();
			}
		}
	}
	
	public void DrawPlaceholderMessage()
	{
		// Draws a dark band from 55% to 80% of the screen height with two centred lines, each
		// drawn first in black 2 pixels lower as a shadow and then in white, all faded by
		// m_baseAlpha.
		float alpha = m_baseAlpha;
		
		GUIStyle skinStyle = GUI.skin.GetStyle("Label");
		skinStyle.alignment = TextAnchor.UpperLeft;
		skinStyle.font = m_bigText;
		float labelresultsWidth = ScreenHandler.getScreenWidth() * 1.0f;
		// The height is taken from the big font before the font changes, so both labels use that
		// line height.
		float labelresultsHeight = skinStyle.lineHeight;
		
		float resultsY = 0.0f * m_scale;
		
		float resultsX = 20 * m_scale;
		float resultsX2 = resultsX;
		float resultsY2 = resultsY;
		
		skinStyle.font = m_smallText;
		
		float offset = 0.05f;
		
		GUI.color = new Color(0.0f, 0.0f, 0.0f, alpha * 0.6f);
		GUI.DrawTexture(new Rect(0.0f, ScreenHandler.getScreenHeight() * (0.5f + offset), (float)UnityEngine.Screen.width, ScreenHandler.getScreenHeight() * 0.25f),
		                ResultsMenuSystem.Instance.g_blankTexture,
		                ScaleMode.StretchToFill, true, 0.0f);
		
		// X is 0 with a full-width rectangle, so centre alignment places the text in the middle of
		// the screen.
		resultsX = ScreenHandler.getScreenWidth() * 0.0f;
		resultsY = ScreenHandler.getScreenHeight() * (0.55f + offset);
		
		string labelresultsString = "Placeholder Screen!!";
		string labelresults2String = "Work In Progress!!";
		
		skinStyle.font = m_bigText;
		skinStyle.alignment = TextAnchor.MiddleCenter;
		GUI.color = new Color(0.0f, 0.0f, 0.0f, alpha);
		GUI.Label(new Rect(resultsX, resultsY + 2.0f, labelresultsWidth, labelresultsHeight), labelresultsString);
		
		GUI.color = new Color(1.0f, 1.0f, 1.0f, alpha);
		GUI.Label(new Rect(resultsX, resultsY, labelresultsWidth, labelresultsHeight), labelresultsString);
		
		resultsX = ScreenHandler.getScreenWidth() * 0.0f;
		resultsY = ScreenHandler.getScreenHeight() * (0.62f + offset);
		
		skinStyle.font = m_mediumText;
		skinStyle.alignment = TextAnchor.MiddleCenter;
		GUI.color = new Color(0.0f, 0.0f, 0.0f, alpha);
		GUI.Label(new Rect(resultsX, resultsY + 2.0f, labelresultsWidth, labelresultsHeight), labelresults2String);
		
		GUI.color = new Color(1.0f, 1.0f, 1.0f, alpha);
		GUI.Label(new Rect(resultsX, resultsY, labelresultsWidth, labelresultsHeight), labelresults2String);
	}
}
