/*
 * A stats screen that draws a translucent header bar, a "STATS" title, five label and value rows
 * read from SuperCore, and one back button. Initialise chooses fonts by screen size and builds the
 * button. Enter and Update call the BaseMenu versions first. While active, the "Back" input
 * button, Escape, Backspace or a press on the back button makes Update return the options menu and
 * asks every button to exit. While inactive, the buttons keep updating until the first one is
 * inactive, and then m_returnMenu is returned. Draw fades the header and text with m_baseAlpha.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatsMenu : BaseMenu 
{
    private Texture			m_unpressedBackTexture;
    private Texture			m_dropShadow512x128;

    private Texture			m_blankTexture;

    private dalberenButton		m_backButton;

    private List<dalberenButton>	m_buttons;
    private bool			m_active;

    private BaseMenu		m_returnMenu;

	private Font			m_bigText;

    private Font            m_mediumText;

	/// <summary>
	/// Starts at 1 and is overwritten in Initialise with the back texture's height times the screen
	/// scale.
	/// </summary>
	private int				m_scaledButtonHeight = 1;

    // public override functions

    public override void Initialise()
    {
		ScreenHandler.poke();
        
		// Small screens use the Asap40 and Asap30 fonts, large screens Asap80 and Asap60, and any
		// other size Asap60 and Asap40.
		if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
		{
			m_bigText = (Font)Resources.Load("Fonts/Asap40/Asap40");
            m_mediumText = (Font)Resources.Load("Fonts/Asap30/Asap30");
		}
		else if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge)
		{
			m_bigText = (Font)Resources.Load("Fonts/Asap80/Asap80");
            m_mediumText = (Font)Resources.Load("Fonts/Asap60/Asap60");
		}
		else
		{
			m_bigText = (Font)Resources.Load("Fonts/Asap60/Asap60");
            m_mediumText = (Font)Resources.Load("Fonts/Asap40/Asap40");
		}
		
		m_unpressedBackTexture = MainMenuSystem.Instance.g_unpressedBackTexture;
        m_dropShadow512x128 = MainMenuSystem.Instance.g_dropShadow512x128;
		// All three textures are shared from MainMenuSystem.Instance, which must be set up before
		// Initialise runs.
		m_blankTexture = MainMenuSystem.Instance.g_blankTexture;
		
        // create buttons and place them in a list to cycle through
        m_buttons = new List<dalberenButton>();

        float scale = ScreenHandler.getScale();

        int verticalSpacing = (int)(64.0f * scale);
		// Shadow sizes scale with the screen; at scale 2 shadowSize becomes 32 and shadowOffset
		// 16, while the alpha stays at 0.3.
		int shadowSize = (int)(16.0f * scale);
		int shadowOffset = (int)(8.0f * scale);
		float shadowAlpha = 0.3f;

		// The button's centre sits half this height plus verticalSpacing above the bottom edge; a
		// 96-high texture at scale 1 gives 48 + 64 = 112 pixels up.
		m_scaledButtonHeight = (int)((float)m_unpressedBackTexture.height * scale);

        // create back button
		m_backButton = new dalberenButton(m_unpressedBackTexture, m_dropShadow512x128, ScreenHandler.getScreenWidth() / 2, ScreenHandler.getScreenHeight() - (m_scaledButtonHeight / 2 + verticalSpacing), shadowSize, shadowAlpha, shadowOffset);
		m_buttons.Add(m_backButton);
        m_backButton.m_scale = scale;
		m_backButton.m_hitScaleX = 1.1f;
		m_backButton.m_hitScaleY = 1.5f;
	}

    public override void Enter()
    {
        base.Enter();

        // start the buttons
        foreach (dalberenButton button in m_buttons)
        {
            if (button != null)
                button.Start();
        }

        m_returnMenu = null;

        m_active = true;
    }

    public override BaseMenu Update(float timeDelta)
    {
        base.Update(timeDelta);

        // assume we aren't going anywhere
        BaseMenu menu = this;

        if (m_active)
        {
            // update buttons
            bool captureInput = false;

			//		keyboard/controller back input to also behave as back button
			bool backPressed = false;
			// backPressed is always false at this point, so the keyboard check runs on every
			// active frame.
			if (backPressed == false)
			{
				bool	isBackButtonDown = false;
				// The three sources are OR-ed together, so any one of them going down this frame
				// counts as back.
				isBackButtonDown |= Input.GetButtonDown("Back");
				isBackButtonDown |= Input.GetKeyDown(KeyCode.Escape);
				isBackButtonDown |= Input.GetKeyDown(KeyCode.Backspace);

				if (isBackButtonDown)
				{
					captureInput = true;
					// A keyboard back leads to the options menu, the same target as the on-screen
					// back button.
					menu = MainMenuSystem.Instance.getOptionsMenu();
					backPressed = true;
				}
			}

			// A keyboard back skips the button scan, so a press on a button in the same frame is
			// not also handled.
			if (backPressed == false)
			{
	            foreach (dalberenButton button in m_buttons)
	            {
	                if (button == null)
	                    continue;
	
	                if (button.Update(timeDelta))
	                {
	                    if (button == m_backButton)
	                    {
	                        captureInput = true;
	                        menu = MainMenuSystem.Instance.getOptionsMenu();
	                    }
	
	                    // The scan stops after any button returns true, so later buttons in the
	                    // list are not updated this frame.
	                    break;
	                }
				}
			}

            if (captureInput == true)
            {
                foreach (dalberenButton button in m_buttons)
                {
                    if (button != null)
                        button.RequestExit();
                }
                
                m_active = false;
            }
        }
        else
        {
            foreach (dalberenButton button in m_buttons)
            {
                if (button != null)
                    button.Update(timeDelta);
            }

            // m_buttons[0] is the back button, the only entry, so its inactivity marks the end of
            // the exit.
            if (m_buttons[0].isInactive())
                menu = m_returnMenu;
        }

        return menu;
    }

    public override void Draw()
    {
		GUIStyle style;

        style = GUI.skin.GetStyle("Label");
        style.alignment = TextAnchor.MiddleCenter;
		style.font = m_bigText;
        
        // The header height comes from ScreenHandler, while its width below uses Unity's
        // Screen.width.
        float headerHeight = ScreenHandler.getScreenHeight() * 0.12f;

        // The header bar is drawn at 30% of m_baseAlpha; an m_baseAlpha of 0.5 gives 0.15.
        GUI.color = new Color(1.0f, 1.0f, 1.0f, m_baseAlpha * 0.3f);
        
        GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, headerHeight), m_blankTexture, ScaleMode.StretchToFill, true, 0.0f);


        // GUI.color is a global tint, so resetting to full m_baseAlpha keeps the title and rows
        // from inheriting the header's 30%.
        GUI.color = new Color(1.0f, 1.0f, 1.0f, m_baseAlpha);
        style.font = m_bigText;
        style.alignment = TextAnchor.MiddleLeft;

        // The title is left-aligned and inset by a quarter of the header height; a 100-pixel
        // header starts the text at x = 25.
        GUI.Label(new Rect(headerHeight * 0.25f, 0.0f, ScreenHandler.getScreenWidth(), headerHeight), "STATS");


        // The rows step down by 8% of the screen height each, from 20% for the first row to 52%
        // for the last.
        DrawStat(style, 0.2f, "Levels Completed", SuperCore.instance().GetNumberOfLevelsCompleted().ToString());

        DrawStat(style, 0.28f, "Levels Perfect", SuperCore.instance().GetNumberOfPerfectLevels().ToString());

        DrawStat(style, 0.36f, "Targets Beaten", SuperCore.instance().GetNumberOfTargetsBeaten().ToString());

        DrawStat(style, 0.44f, "Gems Collected", SuperCore.instance().GetNumberOfGemsCollected().ToString());

        // The total play time is turned into text by dalberenUtility.timeToStringLong instead of
        // being shown as a raw number.
        DrawStat(style, 0.52f, "Total Play Time", dalberenUtility.timeToStringLong(SuperCore.instance().GetTotalPlayTime()));


        foreach (dalberenButton button in m_buttons)
        {
            if (button != null)
                button.OnGUI();
        }
    }

    // private functions

    private void DrawStat(GUIStyle style, float height, string label, string data)
    {
        // left most label
        style.font = m_mediumText;
        // Right alignment in a full-width rect that ends at 48% across makes every label end just
        // left of centre.
        style.alignment = TextAnchor.MiddleRight;
        
        // On a 1000-wide screen this rect spans x = -520 to 480, so only the label's right end
        // matters for placement.
        GUI.Label(new Rect(Screen.width * 0.48f - Screen.width, Screen.height * height, Screen.width, Screen.height * 0.2f), label);
        
        // right side data point
        style.font = m_mediumText;
        style.alignment = TextAnchor.MiddleLeft;

        // Values start at 52% across, leaving a gap of 4% of the width after the labels; on a
        // 1000-wide screen that is x = 520.
        GUI.Label(new Rect(Screen.width * 0.52f, Screen.height * height, Screen.width, Screen.height * 0.2f), data);
    }
}
