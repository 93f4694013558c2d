/*
 * A menu screen that shows a "Shop" title and one back button. Initialise picks a font by screen
 * size and builds the button list, and Enter starts the buttons. Update runs each frame: while
 * active it scans the buttons for a press, and a press on the back button returns the main menu,
 * asks every button to exit and makes the menu inactive. While inactive it keeps updating the
 * buttons and returns m_returnMenu once the first button is inactive. Draw renders the title and
 * then the buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopMenu : BaseMenu 
{
    private Texture			m_unpressedBackTexture;

    private dalberenButton		m_backButton;

    private List<dalberenButton>	m_buttons;
    private bool			m_active;

    private BaseMenu		m_returnMenu;

	private Font			m_bigText;


    // public override functions

    public override void Initialise()
    {
		ScreenHandler.poke();
		// The font follows the screen class: the Asap20 font for small screens, Asap60 for large,
		// and Asap40 otherwise.
		if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
		{
			m_bigText = (Font)Resources.Load("Fonts/Asap20/Asap20");
		}
		else if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge)
		{
			m_bigText = (Font)Resources.Load("Fonts/Asap60/Asap60");
		}
		else
		{
			m_bigText = (Font)Resources.Load("Fonts/Asap40/Asap40");
		}
		
		// The texture is shared from MainMenuSystem.Instance, so that instance must exist before
		// Initialise runs.
		m_unpressedBackTexture = MainMenuSystem.Instance.g_unpressedBackTexture;

        // create buttons and place them in a list to cycle through
        m_buttons = new List<dalberenButton>();

        float scale = ScreenHandler.getScale();

        int verticalSpacing = (int)(64.0f * scale);

        // The button is centred horizontally, with its centre half a scaled height plus the
        // spacing above the bottom edge; a 128-high texture at scale 1 gives 64 + 64, so the
        // centre sits at screenHeight - 128.
        int scaledButtonHeight = (int)((float)m_unpressedBackTexture.height * scale);

        // create back button
        m_backButton = new dalberenButton(m_unpressedBackTexture, ScreenHandler.getScreenWidth() / 2, ScreenHandler.getScreenHeight() - (scaledButtonHeight / 2 + verticalSpacing));
		// As the only entry, the back button is also m_buttons[0], whose inactivity the leaving
		// branch of Update waits for.
		m_buttons.Add(m_backButton);
        m_backButton.m_scale = scale;
    }

    public override void Enter()
    {
        // start the buttons
        foreach (dalberenButton button in m_buttons)
        {
            if (button != null)
                button.Start();
        }

        // Cleared on each entry, before the menu becomes active again.
        m_returnMenu = null;

        m_active = true;
    }

    public override BaseMenu Update(float timeDelta)
    {
        // assume we aren't going anywhere
        BaseMenu menu = this;
        
        // Only the active branch reads presses; the inactive branch just lets the buttons play out
        // their exit.
        if (m_active)
        {
            // update buttons
            bool captureInput = false;

            foreach (dalberenButton button in m_buttons)
            {
                if (button == null)
                    continue;

                // The scan stops at the first button whose Update returns true, so at most one
                // press is handled per frame.
                if (button.Update(timeDelta))
                {
                    if (button == m_backButton)
                    {
                        captureInput = true;
                        // The main menu becomes this frame's return value, while the buttons are
                        // told to start exiting below.
                        menu = MainMenuSystem.Instance.getMainMenu();
                    }

                    break;
                }
            }

            if (captureInput == true)
            {
                foreach (dalberenButton button in m_buttons)
                {
                    if (button != null)
                        button.RequestExit();
                }
                
                // Going inactive stops further presses from being read on later frames.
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

            // Only the first button is checked, and here it is the back button, the single entry
            // in the list.
            if (m_buttons[0].isInactive())
                menu = m_returnMenu;
        }

        return menu;
    }

    public override void Draw()
    {
		GUIStyle style;

        style = GUI.skin.GetStyle("Label");
        // The skin's shared Label style is changed in place, so these settings also affect other
        // GUI.Label calls that use it.
        style.alignment = TextAnchor.MiddleCenter;
		style.font = m_bigText;
        
        float x = Screen.width * 0.5f;
        float y = Screen.height * 0.2f;
        
        // The title rect is half the screen wide and a fifth tall, centred at 10% down; on a
        // 1000x800 screen it spans x 250 to 750 and y 0 to 160.
        GUI.Label(new Rect(Screen.width * 0.5f - x * 0.5f, Screen.height * 0.1f - 0.5f * y, x, y), "Shop");

        foreach (dalberenButton button in m_buttons)
        {
            if (button != null)
                button.OnGUI();
        }
    }
}
