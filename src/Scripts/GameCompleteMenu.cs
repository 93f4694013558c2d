/*
 * Shows the end-of-game screen: staggered bouncing, fading text lines and an image, driven by
 * curves on the menu system, plus one back button. Initialise must run first to load fonts for the
 * screen class and build the button. Enter starts the buttons. Update waits for a listed key, the
 * Proceed button or a button press, then notifies SuperCore, loads the credits scene and tells the
 * buttons to exit. Once inactive, it keeps updating them and returns m_returnMenu, which Enter
 * sets to null.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameCompleteMenu : BaseMenu
{
	private Texture				   m_unpressedBackTexture;
	
	private Texture 			   m_dropShadow512x128;

	private dalberenButton		m_backButton;
	private List<dalberenButton>	m_buttons;
	/// <summary>
	/// True while input is accepted; false while the buttons play their exit before the menu hands
	/// back m_returnMenu.
	/// </summary>
	private bool            m_active;
	private BaseMenu        m_returnMenu;
	private float			m_scale			= 1.0f;
	private int				m_scaledButtonHeight = 1;
	
	private Font			m_bigText;
	private Font			m_mediumText;
	private Font			m_smallText;
	
	public override void Initialise()
    {
		ScreenHandler.poke();
		m_scale = ScreenHandler.getScale();
		
		// Each screen class gets a big, medium and small font tier; small screens use 40/30/20,
		// large 80/60/40, and others 60/40/30.
		if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
	    {
			m_bigText   = Resources.Load("Fonts/Asap40/Asap40") as Font;
    		m_mediumText  = Resources.Load("Fonts/Asap30/Asap30") as Font; 
			m_smallText = Resources.Load("Fonts/Asap20/Asap20") as Font; 
    	}
	    else if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge)
	    {
			m_bigText = Resources.Load("Fonts/Asap80/Asap80") as Font;
    		m_mediumText = Resources.Load("Fonts/Asap60/Asap60") as Font;	
    		m_smallText = Resources.Load("Fonts/Asap40/Asap40") as Font;
	    }
	    else
	    {
			m_bigText   = Resources.Load("Fonts/Asap60/Asap60") as Font;
    		m_mediumText  = Resources.Load("Fonts/Asap40/Asap40") as Font;
    		m_smallText = Resources.Load("Fonts/Asap30/Asap30") as Font;
	    }
		
		m_unpressedBackTexture = GameCompleteMenuSystem.Instance.g_unpressedBackTexture;
		
		m_dropShadow512x128           = GameCompleteMenuSystem.Instance.g_dropShadow512x128;
		
		m_buttons     = new List<dalberenButton>();
		
		float scale				= ScreenHandler.getScale();
		// Layout sizes scale with the screen and are truncated to int; at scale 1.5 the margin is
		// 96, the shadow size 24 and the offset 12.
		int margin		= (int)(64 * scale);
		int shadowSize	= (int)(16 * scale);
		int shadowOffset	= (int)(8 * scale);
		float shadowAlpha		= 0.3f;
		m_scaledButtonHeight	= (int)(m_unpressedBackTexture.height * scale);

		// The y value sits half a scaled button height plus the margin above the bottom; e.g. a
		// screen 1080 high with height 128 and margin 64 gives 1080 - 128 = 952.
		m_backButton = new dalberenButton(m_unpressedBackTexture,
			m_dropShadow512x128,
			ScreenHandler.getScreenWidth() * 1/4,
			ScreenHandler.getScreenHeight() - (m_scaledButtonHeight / 2 + margin),
			shadowSize,
			shadowAlpha,
			shadowOffset
			);
		
		m_buttons.Add(m_backButton);
		m_backButton.m_scale = scale;
		m_backButton.m_hitScaleX = 1.1f;
		m_backButton.m_hitScaleY = 1.5f;
		
		m_backButton.SetSpawnDelay(7);
	}
	
	public override void Enter()
	{
		base.Enter();
		
		foreach(dalberenButton button in m_buttons)
		{
			if(button != null) { button.Start(); }
		}
		
		m_returnMenu = null;
		
		m_active = true;
	}
	
	public override BaseMenu Update(float timeDelta)
	{
		base.Update(timeDelta);
		
		BaseMenu returnValue = this;
		if(m_active)
		{
			bool goAway = false;
			bool requestExit = false;

			if(!requestExit)
			{
				// Left arrow and every key folded into rightTest do the same thing: both lead to
				// the credits scene.
				bool leftTest = Input.GetKeyDown(KeyCode.LeftArrow);
				
				bool rightTest = Input.GetKeyDown(KeyCode.RightArrow);
				rightTest |= Input.GetKeyDown(KeyCode.A);
				rightTest |= Input.GetKeyDown(KeyCode.Z);
				rightTest |= Input.GetKeyDown(KeyCode.X);
				rightTest |= Input.GetKeyDown(KeyCode.C);
				rightTest |= Input.GetKeyDown(KeyCode.V);
				rightTest |= Input.GetKeyDown(KeyCode.B);
				rightTest |= Input.GetKeyDown(KeyCode.N);
				rightTest |= Input.GetKeyDown(KeyCode.M);
				rightTest |= Input.GetKeyDown(KeyCode.Space);
				rightTest |= Input.GetKeyDown(KeyCode.Return);
				rightTest |= Input.GetKeyDown(KeyCode.D);
				rightTest |= Input.GetButtonDown("Proceed");
				
				if(leftTest ||
				   rightTest)
				{
					goAway = true;
					SuperCore.instance().notifyGameCompletePresented();
					SuperCore.instance().notifyGameCompleteBeenVisited();
					Application.LoadLevel("CreditsScene");
					// Setting requestExit skips the button scan below, so the credits load is not
					// requested a second time in this frame.
					requestExit = true;
				}	
			}
			
			if(!requestExit)
			{
				foreach(dalberenButton button in m_buttons)
				{
					if(button != null)
					{
						if(button.Update(timeDelta))
						{
							if(button == m_backButton)
							{
								goAway = true;
								SuperCore.instance().notifyGameCompletePresented();
								SuperCore.instance().notifyGameCompleteBeenVisited();
								Application.LoadLevel("CreditsScene");
							}
							// Stops after the first button that reports a press, so at most one
							// press is handled per frame.
							break;
						}
					}
				}
			}
			
			if(goAway)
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
			foreach(dalberenButton button in m_buttons)
			{
				if(button != null)
				{
					button.Update(timeDelta);
				}
			}
			// Only the first button, the back button, decides when the exit is done. The returned
			// m_returnMenu is null after Enter, which leaves the menu system with no current menu.
			if(m_buttons[0].isInactive())
			{
				returnValue = m_returnMenu;
			}
		}
		
		return returnValue;
	}
	
	public override void Draw()
	{
		GUIStyle labelStyle = GUI.skin.GetStyle("Label");
		labelStyle.alignment = TextAnchor.MiddleCenter;
		labelStyle.font = m_bigText;
			
		// Height of the label rect for the closing text, also used to lift it above the image.
		float bottomPoint = Screen.height * 0.2f;
		
		Texture velsanorTexture = GameCompleteMenuSystem.Instance.g_velsanorTexture;
		float texSizeY = ScreenHandler.getScreenHeight() * 0.12f;
		
		
		// m_baseTimer comes from BaseMenu. The same curves are also sampled 2 and 4 seconds late,
		// so the third line arrives 2 seconds after the title and the closing text and image 4
		// seconds after.
		float place 	  = GameCompleteMenuSystem.Instance.g_TitleBounceCurve.Evaluate(m_baseTimer);
		float alphaPlace  = GameCompleteMenuSystem.Instance.g_appearAlphaCurve.Evaluate(m_baseTimer);
		place = Mathf.Clamp(place,0,1);
		alphaPlace = Mathf.Clamp(alphaPlace,0,1);
		
		float delay  = 4;
		float place2  = GameCompleteMenuSystem.Instance.g_TitleBounceCurve.Evaluate(m_baseTimer - delay);
		float alphaPlace2  = GameCompleteMenuSystem.Instance.g_appearAlphaCurve.Evaluate(m_baseTimer - delay);

		float delay3  = 2;
		float place3  = GameCompleteMenuSystem.Instance.g_TitleBounceCurve.Evaluate(m_baseTimer - delay3);
		float alphaPlace3  = GameCompleteMenuSystem.Instance.g_appearAlphaCurve.Evaluate(m_baseTimer - delay3);	
		
		place2 = Mathf.Clamp(place2,0,1);
		alphaPlace2 = Mathf.Clamp(alphaPlace2,0,1);
		
		place3 = Mathf.Clamp(place3,0,1);
		alphaPlace3 = Mathf.Clamp(alphaPlace3,0,1);
		
		// Each line drops by up to 20% of screen height as its curve reaches 1; on a 1000-pixel
		// screen the title's top moves from 100 to 300.
		float bounceAmmount = Screen.height* 0.2f * place;
		float bounceHeight2 = Screen.height* 0.2f * place2;
		float bounceHeight3 = Screen.height* 0.2f * place3;
		
		
		GUI.color = new Color(1,1,1,alphaPlace);
		
		labelStyle.font = m_bigText;
		labelStyle.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect(0, Screen.height *0.1f+ bounceAmmount,ScreenHandler.getScreenWidth(), texSizeY), "Congratulations!");
		
		labelStyle.font = m_mediumText;
		labelStyle.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect(0, Screen.height *0.18f + bounceAmmount, ScreenHandler.getScreenWidth(), texSizeY), "You Beat The Game!");

		GUI.color = new Color(1,1,1,alphaPlace3);
		labelStyle.font = m_bigText;
		labelStyle.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect(0, Screen.height *0.30f+ bounceHeight3 , ScreenHandler.getScreenWidth(), texSizeY), "You're AMAZING!!");
		
		
		// The closing text and image move only 30% as far as the other lines.
		float bounceHeight4 = bounceHeight2 * 0.3f;
		
		GUI.color = new Color(1,1,1,alphaPlace2);
		labelStyle.font = m_smallText;
		labelStyle.alignment = TextAnchor.LowerCenter;
		// The rect's bottom edge lies 0.3 image heights below the image's top and is shifted left
		// by 0.3 image widths, so bottom-aligned text overlaps the image's upper part, left of
		// centre.
		GUI.Label(new Rect(velsanorTexture.width * m_scale * -0.3f, bounceHeight4 + Screen.height *0.7f - velsanorTexture.height*m_scale * 0.5f - bottomPoint + velsanorTexture.height * m_scale* 0.3f, ScreenHandler.getScreenWidth(), bottomPoint), "Thanks For Playing...");
		
		// Centred across the screen, with its centre at 70% of screen height plus the reduced
		// bounce.
		GUI.DrawTexture(new Rect(Screen.width* 0.5f -  velsanorTexture.width*m_scale*0.5f , bounceHeight4 + Screen.height *0.7f - velsanorTexture.height*m_scale*0.5f , velsanorTexture.width * m_scale, velsanorTexture.height * m_scale), velsanorTexture, ScaleMode.StretchToFill, true, 0);
		
		
		foreach(dalberenButton button in m_buttons)
		{
			if(button != null) { button.OnGUI(); }
		}
	}
}
