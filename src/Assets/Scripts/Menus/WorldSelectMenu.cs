/*
 * Runs the world selection screen. Initialise builds four buttons and picks fonts for the screen
 * size, Enter restores the chosen world and restarts the buttons, Update steps between worlds or
 * picks the next menu, and Draw shows the world name, its total time and three star awards. The
 * current world is held both in m_world and in SuperCore's chosen world, and every button press
 * writes it back so the two agree. Initialise has to run before Enter, because Enter and Update
 * walk the button list it creates. Leaving takes two steps: a select or back press makes every
 * button fade out, and the new menu is returned only once that fade has finished.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldSelectMenu : BaseMenu 
{
	Texture m_unpressedNextTexture;
	Texture m_unpressedPreviousTexture;
	Texture m_unpressedSelectTexture;
	Texture m_unpressedBackTexture;
	Texture m_starTexture;
	Texture m_starMissingTexture;

	dalberenButton m_previousWorldButton;
	dalberenButton m_nextWorldButton;
	dalberenButton m_selectButton;
	dalberenButton m_backButton;

	/// <summary>
	/// Update treats m_buttons[0], the previous-world button, as the signal that the exit fade is
	/// over, so the order of the Add calls in Initialise matters.
	/// </summary>
	List<dalberenButton> m_buttons;

	/// <summary>
	/// True while the buttons take input; false during the exit fade, when m_returnMenu holds the
	/// menu to hand over.
	/// </summary>
	bool m_active = false;
	BaseMenu m_returnMenu = null;
	
	float m_scale = 1.0f;
	
	SuperCore m_superCore;
	Font m_bigText;
	Font m_smallText;

	int m_world;
	
	public override void Initialise()
	{
		ScreenHandler.poke ();
		
		m_scale = ScreenHandler.getScale ();

		// Bigger screens get bigger font sizes; any screen type other than small and large falls
		// to the middle pair.
		if(ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
		{
			m_bigText = (Font)Resources.Load ("Fonts/Asap40/Asap40");
			m_smallText = (Font)Resources.Load ("Fonts/Asap20/Asap20");
		}
		else if(ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge)
		{
			m_bigText = (Font)Resources.Load ("Fonts/Asap80/Asap80");
			m_smallText = (Font)Resources.Load ("Fonts/Asap40/Asap40");
		}
		else
		{
			m_bigText = (Font)Resources.Load ("Fonts/Asap60/Asap60");
			m_smallText = (Font)Resources.Load ("Fonts/Asap30/Asap30");
		}

		m_unpressedNextTexture = MainMenuSystem.Instance.g_unpressedNextTexture;
		m_unpressedPreviousTexture = MainMenuSystem.Instance.g_unpressedPreviousTexture;
		m_unpressedSelectTexture = MainMenuSystem.Instance.g_unpressedSelectTexture;
		m_unpressedBackTexture = MainMenuSystem.Instance.g_unpressedBackTexture;
		m_starTexture = MainMenuSystem.Instance.g_starTexture;
		m_starMissingTexture = MainMenuSystem.Instance.g_starMissingTexture;

		
		m_buttons = new List<dalberenButton>();
		float scale = ScreenHandler.getScale ();
		
		// Button centres sit this far in from the top or bottom edge plus half a button height, so
		// previous and next share a row at the top and select and back share one at the bottom.
		int edgeOffset = (int)(64*scale);
		int hh = (int)(m_unpressedNextTexture.height*scale);
		
		m_previousWorldButton = new dalberenButton(m_unpressedPreviousTexture, (int)(ScreenHandler.getScreenWidth()*0.15f), hh/2+edgeOffset);
		m_buttons.Add(m_previousWorldButton);
		m_previousWorldButton.m_scale = scale;
		// Multi-press sends the arrow buttons back to their active state after each press so they
		// can be tapped again; select and back go to a waiting state after one press.
		m_previousWorldButton.m_multiPress = true;
		
		// The hit area is 10% wider and twice as tall as the drawn button.
		m_previousWorldButton.m_hitScaleX = 1.1f;
		m_previousWorldButton.m_hitScaleY = 2.0f;
		
		m_nextWorldButton = new dalberenButton(m_unpressedNextTexture, (int)(ScreenHandler.getScreenWidth() * 0.85f), hh/2+edgeOffset);
		m_buttons.Add(m_nextWorldButton);
		m_nextWorldButton.m_scale = scale;
		m_nextWorldButton.m_multiPress = true;
		
		m_nextWorldButton.m_hitScaleX = 1.1f;
		m_nextWorldButton.m_hitScaleY = 2.0f;

		m_selectButton = new dalberenButton(m_unpressedSelectTexture, ScreenHandler.getScreenWidth() *3/4, Screen.height - (hh/2+edgeOffset));
		m_buttons.Add(m_selectButton);
		m_selectButton.m_scale = scale;
		m_selectButton.m_hitScaleX = 1.1f;
		m_selectButton.m_hitScaleY = 2.0f;
		
		m_backButton = new dalberenButton(m_unpressedBackTexture, ScreenHandler.getScreenWidth() * 1/4, Screen.height - (hh/2+edgeOffset));
		m_buttons.Add(m_backButton);
		m_backButton.m_scale = scale;
		m_backButton.m_hitScaleX = 1.1f;
		m_backButton.m_hitScaleY = 2.0f;

	}

	public override void  Enter ()
	{
		m_superCore = SuperCore.instance();

		m_world = m_superCore.getChosenWorld();
		// A value of -1 means no world has been chosen yet; world 0 is used and stored back.
		if(m_world==-1)
		{
			m_world = 0;
			m_superCore.setChosenWorld(m_world);
		}

		// Start resets each button's press state and begins its fade-in, so the screen appears the
		// same way each time it is entered.
		foreach (dalberenButton b in m_buttons) 
		{
			if(b != null)
				b.Start();
		}


		m_returnMenu = null;
		m_active = true;
	}
	public override BaseMenu Update (float timeDelta)
	{
		// Returning this keeps the menu system on this screen; another menu is returned only after
		// the exit fade.
		BaseMenu nextMenu = this;
		
		if (m_active)
		{
			bool selectedOption = false;
			foreach (dalberenButton b in m_buttons) 
			{
				// The break below means at most one press is handled per frame, the first one in
				// list order.
				if(b != null && b.Update(timeDelta))
				{
					if(b==m_nextWorldButton)
					{
						m_world++;
					}
					if(b==m_previousWorldButton)
					{
						m_world--;
					}
					// Clamping stops at the ends instead of wrapping: with three worlds, next on
					// world 2 gives 3, which is clamped back to 2. The value is stored on every
					// press, select and back included.
					m_world = Mathf.Clamp(m_world,0,LevelHandler.getNumberOfWorlds()-1);
					m_superCore.setChosenWorld(m_world);

					if(b==m_selectButton)
					{
						selectedOption = true;
						m_returnMenu = MainMenuSystem.Instance.getLevelSelectMenu();
					}
					if(b==m_backButton)
					{
						selectedOption = true;
						m_returnMenu = MainMenuSystem.Instance.getMainMenu();
					}
					break;
				}
			}

			// Every button is told to fade out, not only the pressed one, so the whole screen
			// leaves together.
			if (selectedOption)
			{
				foreach (dalberenButton b in m_buttons) 
				{
					if(b != null)
					{
						b.RequestExit();
					}
				}
				m_active = false;
			}
		}
		else
		{
			// Buttons still need updating while they fade, because their Update drives the fade;
			// presses are ignored here.
			foreach (dalberenButton b in m_buttons) 
			{
				if(b != null)
				{
					b.Update(timeDelta);
				}
			}
			if(m_buttons[0].isInactive())
			{
				nextMenu = m_returnMenu;
			}
		}

		return nextMenu;
	}

	public override void  Draw ()
	{
		float starScale = m_scale*0.4f;
		int edgeOffset =(int)(64*m_scale);
		float starw = m_starTexture.width*starScale;
		float starGap = starw*0.1f;
		float starh = m_starTexture.height*starScale;
		
		int hh = (int)(m_unpressedNextTexture.height*m_scale);
		
		// GetStyle returns the skin's shared Label style, so the centred alignment and the fonts
		// set here carry over to later labels drawn with this skin.
		GUIStyle sty = GUI.skin.GetStyle("Label");
		sty.alignment = TextAnchor.MiddleCenter;
		sty.font = m_bigText;
		float tw = Screen.width*1.0f;
		float th = Screen.height*0.2f;
		// The world name spans the full screen width and is centred on the same height as the
		// previous and next buttons.
		GUI.Label (new Rect(ScreenHandler.getScreenWidth()*0.5f-tw*0.5f, hh/2+edgeOffset-0.5f*th, tw, th), LevelHandler.getWorldName(m_world));
		
		// Reads the chosen world from SuperCore, not m_world; Update stores every change there, so
		// they match. A time of zero or less counts as no time set.
		float hT = SuperCore.instance().getWorldTime(SuperCore.instance().getChosenWorld());
		if (hT > 0)
		{
			string time = "TOTAL TIME: " + dalberenUtility.timeToString(hT);
			GUI.Label (new Rect(Screen.width*0.5f - tw*0.5f, Screen.height*0.3f-th*0.5f, tw, th), time);
		}
		else
		{
			GUI.Label (new Rect(Screen.width*0.5f - tw*0.5f, Screen.height*0.25f-th*0.5f, tw, th), "NO TIME SET");
			sty.font = m_smallText;
			GUI.Label (new Rect(Screen.width*0.5f - tw*0.5f, Screen.height*0.325f-th*0.5f, tw, th), "(Complete all levels)");
		}
		
		
		// Buttons are drawn after the labels so they appear on top.
		foreach (dalberenButton b in m_buttons) 
		{
			if(b != null)
				b.OnGUI();
		}
		
		bool star1 = SuperCore.instance().getWorldStarComplete(SuperCore.instance().getChosenWorld());
		bool star2 = SuperCore.instance().getWorldStarPerfect(SuperCore.instance().getChosenWorld());
		bool star3 = SuperCore.instance().getWorldStarFastest(SuperCore.instance().getChosenWorld());
		
		// Star 1
		bool stara = star1;
		// Colour is reset to opaque before each star so the dimming of the previous caption does
		// not carry over.
		GUI.color = new Color(1,1,1,1);
		Texture stex = null;
		if (stara)
		{
			stex = m_starTexture;
		}
		else
		{
			stex = m_starMissingTexture;
		}
		// The three stars are centred on screen: the middle star's left edge is half a star width
		// left of centre, and each outer star sits a star width plus a 10% gap further out.
		float sx = ScreenHandler.getScreenWidth()*0.5f-starw*0.5f-starGap-starw;
		float sy = ScreenHandler.getScreenHeight()*0.5f-starh*0.5f;
		Rect starr = new Rect(sx,sy,starw,starh);
		GUI.DrawTexture(starr,stex,ScaleMode.StretchToFill,true);
		
		// The caption of an award not yet earned is drawn at 40% opacity; earned ones at full.
		if(stara)
		{
			GUI.color = new Color(1,1,1,1);
		}
		else
		{
			GUI.color = new Color(1,1,1,0.4f);
		}
		
		Texture completetex = MainMenuSystem.Instance.g_activeCompleteTexture;
		float ctx = completetex.width*m_scale;
		float cty = completetex.height*m_scale;		
		// Each caption is centred under its star and placed 16 scaled pixels below the star's
		// bottom edge.
		float ctlx = (ScreenHandler.getScreenWidth()*0.5f-(starw+starGap+ctx*0.5f));
		float ctly = (ScreenHandler.getScreenHeight()*0.5f+starh*0.5f+16*m_scale);
		Rect r1 = new Rect(ctlx,ctly, ctx, cty);
		GUI.DrawTexture(r1,completetex,ScaleMode.StretchToFill,true);
		
		
		// star 2
		bool starb = star2;
		GUI.color = new Color(1,1,1,1);
		Texture stex2 = null;
		if (starb)
		{
			stex2 = m_starTexture;
		}
		else
		{
			stex2 = m_starMissingTexture;
		}
		float sx2 = ScreenHandler.getScreenWidth()*0.5f-starw*0.5f;
		float sy2 = ScreenHandler.getScreenHeight()*0.5f-starh*0.5f;
		Rect starr2 = new Rect(sx2,sy2,starw,starh);
		GUI.DrawTexture(starr2,stex2,ScaleMode.StretchToFill,true);
		
		if(starb)
		{
			GUI.color = new Color(1,1,1,1);
		}
		else
		{
			GUI.color = new Color(1,1,1,0.4f);
		}
		
		
		Texture perfecttex = MainMenuSystem.Instance.g_activePerfectTexture;
		float ptx = perfecttex.width*m_scale;
		float pty = perfecttex.height*m_scale;		
		float ptlx = ScreenHandler.getScreenWidth()*0.5f - ptx*0.5f;
		float ptly = (ScreenHandler.getScreenHeight()*0.5f+starh*0.5f+16*m_scale);
		Rect r2 = new Rect(ptlx,ptly, ptx, pty);
		GUI.DrawTexture(r2,perfecttex,ScaleMode.StretchToFill,true);
		
		// star 3
		bool starc = star3;
		GUI.color = new Color(1,1,1,1);
		Texture stex3 = null;
		if (starc)
		{
			stex3 = m_starTexture;
		}
		else
		{
			stex3 = m_starMissingTexture;
		}
		float sx3 = ScreenHandler.getScreenWidth()*0.5f+starw*0.5f+starGap;
		float sy3 = ScreenHandler.getScreenHeight()*0.5f-starh*0.5f;
		Rect starr3 = new Rect(sx3,sy3,starw,starh);
		GUI.DrawTexture(starr3,stex3,ScaleMode.StretchToFill,true);
		
		if(starc)
		{
			GUI.color = new Color(1,1,1,1);
		}
		else
		{
			GUI.color = new Color(1,1,1,0.4f);
		}
		
		Texture fasttex = MainMenuSystem.Instance.g_activeFastTexture;
		float ftx = fasttex.width*m_scale;
		float fty = fasttex.height*m_scale;		
		float ftlx = (ScreenHandler.getScreenWidth()*0.5f+(starw+starGap-ftx*0.5f));
		float ftly = (ScreenHandler.getScreenHeight()*0.5f+starh*0.5f+16*m_scale);
		Rect r3 = new Rect(ftlx,ftly, ftx, fty);
		GUI.DrawTexture(r3,fasttex,ScaleMode.StretchToFill,true);
	}
}
