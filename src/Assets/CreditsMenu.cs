/*
 * Runs the credits menu. Initialise loads fonts sized to the screen type and builds the credit
 * items and back button from CreditsMenuSystem's textures, so it must run before Enter, Update or
 * Draw use those fields. Update polls for back and loads MenuScene once; Draw paints the title bar
 * and fades the items in from the base timer.
 */
using UnityEngine;
using System.Collections.Generic;

// The credits screen: the credits fade in one after another; back returns to the menus.
public class CreditsMenu : BaseMenu
{
	private Texture			m_blankTexture;

	private dalberenButton	m_backButton;
	/// <summary>
	/// True from Enter until the first back press; after that Update only animates the button, so
	/// MenuScene is requested once.
	/// </summary>
	private bool			m_active;

	private List<CreditsItem>	m_items;

	private Font			m_bigText;
	private Font			m_mediumText;
	private Font			m_smallText;

	public override void Initialise()
	{
		ScreenHandler.poke();
		float scale = ScreenHandler.getScale();

		m_bigText = loadFont(40, 60, 80);
		m_mediumText = loadFont(30, 40, 60);
		m_smallText = loadFont(20, 30, 40);

		m_blankTexture = CreditsMenuSystem.Instance.g_blankTexture;

		// The credits, placed by screen fraction; a logo's height is a screen fraction too.
		m_items = new List<CreditsItem>();
		m_items.Add(new CreditsItem("A Game By", m_mediumText, 0.5f, 0.22f, null, -1.0f, Color.white));
		// An empty string and null font mark a logo item; Draw branches on the texture, so a text
		// item's -1 height is never read.
		m_items.Add(new CreditsItem("", null, 0.5f, 0.34f, CreditsMenuSystem.Instance.g_VelsaNorTexture, 0.14f, Color.white));
		m_items.Add(new CreditsItem("In Association With", m_mediumText, 0.5f, 0.48f, null, -1.0f, Color.white));
		m_items.Add(new CreditsItem("", null, 0.5f, 0.6f, CreditsMenuSystem.Instance.g_mivoNorTexture, 0.14f, Color.white));
		m_items.Add(new CreditsItem("Thanks For Playing!", m_smallText, 0.5f, 0.74f, null, -1.0f, new Color(1.0f, 1.0f, 1.0f, 0.6f)));

		// Back button, bottom centre.
		Texture backTexture = CreditsMenuSystem.Instance.g_unpressedBackTexture;
		int scaledButtonHeight = (int)(backTexture.height * scale);

		// Centred across the screen, with the button's centre half its scaled height plus 64
		// scaled pixels above the bottom: a 128-high texture at scale 1 on a 720-high screen sits
		// at y = 720 - (64 + 64) = 592.
		m_backButton = new dalberenButton(backTexture, CreditsMenuSystem.Instance.g_dropShadow512x128, ScreenHandler.getScreenWidth() / 2, ScreenHandler.getScreenHeight() - (scaledButtonHeight / 2 + (int)(64.0f * scale)), (int)(16.0f * scale), 0.3f, (int)(8.0f * scale));
		m_backButton.m_scale = scale;
		m_backButton.m_hitScaleX = 1.1f;
		m_backButton.m_hitScaleY = 1.5f;
	}

	// The Asap font of the size for a small, medium or large screen.
	private Font loadFont(int smallSize, int mediumSize, int largeSize)
	{
		// Medium is the fallback, so any screen type that is neither small nor large gets
		// mediumSize.
		int size = mediumSize;

		if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
		{
			size = smallSize;
		}
		else if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge)
		{
			size = largeSize;
		}

		return (Font)Resources.Load("Fonts/Asap" + size + "/Asap" + size);
	}

	public override void Enter()
	{
		base.Enter();

		m_backButton.Start();
		m_active = true;
	}

	public override BaseMenu Update(float timeDelta)
	{
		base.Update(timeDelta);

		if (m_active)
		{
			bool backPressed = Input.GetButtonDown("Back");
			backPressed |= Input.GetKeyDown(KeyCode.Escape);
			backPressed |= Input.GetKeyDown(KeyCode.Backspace);
			// The |= operator does not short-circuit, so the button's Update runs every active
			// frame even when a key already counted.
			backPressed |= m_backButton.Update(timeDelta);

			if (backPressed)
			{
				// MenuScene opens the options menu when the credits were asked for from there.
				Application.LoadLevel("MenuScene");

				m_backButton.RequestExit();
				m_active = false;
			}
		}
		else
		{
			// Keeps the button's exit animation running after back was pressed.
			m_backButton.Update(timeDelta);
		}

		// Never switches menus; leaving happens through the scene load.
		return this;
	}

	public override void Draw()
	{
		GUIStyle style = GUI.skin.GetStyle("Label");

		float screenWidth = ScreenHandler.getScreenWidth();
		float screenHeight = ScreenHandler.getScreenHeight();
		float titleHeight = screenHeight * 0.12f;

		// Title bar.
		GUI.color = new Color(1.0f, 1.0f, 1.0f, m_baseAlpha * 0.3f);
		GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, titleHeight), m_blankTexture, ScaleMode.StretchToFill, true, 0.0f);

		GUI.color = new Color(1.0f, 1.0f, 1.0f, m_baseAlpha);
		style.font = m_bigText;
		style.alignment = TextAnchor.MiddleLeft;
		GUI.Label(new Rect(titleHeight * 0.25f, 0.0f, screenWidth, titleHeight), "CREDITS");

		// Each item fades in a quarter of a second after the one before.
		style.alignment = TextAnchor.MiddleCenter;

		for (int i = 0; i < m_items.Count; i++)
		{
			CreditsItem item = m_items[i];
			// Item i starts at 0.25·i seconds and is opaque half a second later: item 2 runs from
			// 0.5 s to 1.0 s.
			float fade = Mathf.Clamp01(m_baseTimer * 2.0f - i * 0.5f);

			GUI.color = new Color(item.m_colour.r, item.m_colour.g, item.m_colour.b, item.m_colour.a * fade);

			if (item.m_texture)
			{
				float height = screenHeight * item.m_textureHeight;
				// Keeps the logo's aspect ratio: a 512×256 texture at 0.14 of a 720-high screen is
				// 100.8 high and 201.6 wide.
				float width = height * item.m_texture.width / item.m_texture.height;

				GUI.DrawTexture(new Rect(screenWidth * item.m_x - width * 0.5f, screenHeight * item.m_y - height * 0.5f, width, height), item.m_texture, ScaleMode.ScaleToFit, true, 0.0f);
			}
			else
			{
				style.font = item.m_font;
				// A full-width, title-height rect centred on (m_x, m_y), so MiddleCenter puts the
				// text at that point.
				GUI.Label(new Rect(screenWidth * item.m_x - screenWidth * 0.5f, screenHeight * item.m_y - titleHeight * 0.5f, screenWidth, titleHeight), item.m_text);
			}
		}

		m_backButton.OnGUI();
	}
}
