/*
 * Shows a confirmation screen warning that all save data will be lost, with a reset button and a
 * back button. Initialise must run first: it picks fonts by screen class, copies shared textures
 * from MainMenuSystem and builds both buttons. Enter restarts the buttons and arms input. Update
 * then reads keys and button presses and either resets SuperCore and loads the splash scene, or
 * returns the options menu and asks the buttons to exit. Draw paints the header band, the warning
 * text and the buttons.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResetMenu : BaseMenu
{
	private Texture m_unpressedBackTexture;

	private Texture m_unpressedResetTexture;

	private Texture m_dropShadow512x128;

	private Texture m_blankTexture;

	/// <summary>
	/// Starts at 1 and is replaced in Initialise by the back texture's height times the screen
	/// scale. It keeps the back button clear of the bottom edge.
	/// </summary>
	private int m_scaledButtonHeight = 1;

	private dalberenButton m_resetButton;

	private dalberenButton m_backButton;

	/// <summary>
	/// Holds reset then back, in that order. Once exiting, Update checks index 0 to tell when the
	/// exit animation has finished.
	/// </summary>
	private List<dalberenButton> m_buttons;

	/// <summary>
	/// True from Enter until an exit is requested. While false, Update only ticks the buttons and
	/// ignores input.
	/// </summary>
	private bool m_active;

	private BaseMenu m_returnMenu;

	private Font m_bigText;

	private Font m_mediumText;

	public override void Initialise()
	{
		ScreenHandler.poke();
		// Font sizes follow the screen class: 40/30 on small screens, 80/60 on large, and 60/40
		// otherwise.
		if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
		{
			this.m_bigText = (Font)Resources.Load("Fonts/Asap40/Asap40");
			this.m_mediumText = (Font)Resources.Load("Fonts/Asap30/Asap30");
		}
		else if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge)
		{
			this.m_bigText = (Font)Resources.Load("Fonts/Asap80/Asap80");
			this.m_mediumText = (Font)Resources.Load("Fonts/Asap60/Asap60");
		}
		else
		{
			this.m_bigText = (Font)Resources.Load("Fonts/Asap60/Asap60");
			this.m_mediumText = (Font)Resources.Load("Fonts/Asap40/Asap40");
		}
		this.m_unpressedBackTexture = MainMenuSystem.Instance.g_unpressedBackTexture;
		this.m_unpressedResetTexture = MainMenuSystem.Instance.g_unpressedResetTexture;
		this.m_dropShadow512x128 = MainMenuSystem.Instance.g_dropShadow512x128;
		this.m_blankTexture = MainMenuSystem.Instance.g_blankTexture;
		this.m_buttons = new List<dalberenButton>();
		// With a scale of 2, the margin is 128, the shadow size 32 and the shadow offset 16
		// pixels.
		float scale = ScreenHandler.getScale();
		int bottomMargin = (int)(64f * scale);
		int shadowSize = (int)(16f * scale);
		int shadowOffset = (int)(8f * scale);
		float shadowAlpha = 0.3f;
		this.m_scaledButtonHeight = (int)((float)MainMenuSystem.Instance.g_unpressedBackTexture.height * scale);
		// Multiplying before dividing keeps integer precision: a 1080-pixel screen puts the reset
		// button centre at 70200 / 100 = 702.
		this.m_resetButton = new dalberenButton(this.m_unpressedResetTexture, this.m_dropShadow512x128, ScreenHandler.getScreenWidth() / 2, ScreenHandler.getScreenHeight() * 65 / 100, shadowSize, shadowAlpha, shadowOffset);
		this.m_buttons.Add(this.m_resetButton);
		this.m_resetButton.m_scale = scale;
		this.m_resetButton.m_hitScaleX = 1.1f;
		this.m_resetButton.m_hitScaleY = 1.5f;
		// The back button centre sits half a button plus the margin above the bottom: height 1080,
		// scaled button 128 and margin 64 give 1080 - (64 + 64) = 952.
		this.m_backButton = new dalberenButton(this.m_unpressedBackTexture, this.m_dropShadow512x128, ScreenHandler.getScreenWidth() / 2, ScreenHandler.getScreenHeight() - (this.m_scaledButtonHeight / 2 + bottomMargin), shadowSize, shadowAlpha, shadowOffset);
		this.m_buttons.Add(this.m_backButton);
		this.m_backButton.m_scale = scale;
		this.m_backButton.m_hitScaleX = 1.1f;
		this.m_backButton.m_hitScaleY = 1.5f;
		this.m_resetButton.SetSpawnDelay(1f);
		this.m_backButton.SetSpawnDelay(1f);
	}

	public override void Enter()
	{
		base.Enter();
		foreach (dalberenButton button in this.m_buttons)
		{
			if (button != null)
			{
				button.Start();
			}
		}
		this.m_returnMenu = null;
		this.m_active = true;
	}

	public override BaseMenu Update(float timeDelta)
	{
		base.Update(timeDelta);
		BaseMenu result = this;
		if (this.m_active)
		{
			bool exiting = false;
			bool handled = false;
			if (!handled)
			{
				bool backPressed = false;
				bool proceedPressed = false;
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
				backPressed |= Input.GetButtonDown("Back");
				backPressed |= Input.GetKeyDown(KeyCode.Escape);
				backPressed |= Input.GetKeyDown(KeyCode.Backspace);
				// Proceed wins when both proceed and back are pressed in the same frame. Resetting
				// leaves exiting false, so the buttons are not asked to exit before the scene
				// loads.
				if (proceedPressed)
				{
					SuperCore.instance().reset();
					Application.LoadLevel("SplashScene");
					handled = true;
				}
				else if (backPressed)
				{
					exiting = true;
					result = MainMenuSystem.Instance.getOptionsMenu();
					handled = true;
				}
			}
			if (!handled)
			{
				// Only the first button reporting a press is acted on, because the loop breaks
				// after it.
				foreach (dalberenButton button in this.m_buttons)
				{
					if (button != null && button.Update(timeDelta))
					{
						if (button == this.m_backButton)
						{
							exiting = true;
							result = MainMenuSystem.Instance.getOptionsMenu();
						}
						if (button == this.m_resetButton)
						{
							SuperCore.instance().reset();
							Application.LoadLevel("SplashScene");
						}
						break;
					}
				}
			}
			if (exiting)
			{
				foreach (dalberenButton button in this.m_buttons)
				{
					if (button != null)
					{
						button.RequestExit();
					}
				}
				this.m_active = false;
			}
		}
		else
		{
			foreach (dalberenButton button in this.m_buttons)
			{
				if (button != null)
				{
					button.Update(timeDelta);
				}
			}
			// Index 0 is the reset button. Once it reports inactive, the stored return menu is
			// handed back instead of this menu.
			if (this.m_buttons[0].isInactive())
			{
				result = this.m_returnMenu;
			}
		}
		return result;
	}

	public override void Draw()
	{
		// This is the skin's shared Label style, so font and alignment are set again before each
		// label.
		GUIStyle style = GUI.skin.GetStyle("Label");
		style.alignment = TextAnchor.MiddleCenter;
		style.font = this.m_bigText;
		// The label height uses Screen.height while the header uses ScreenHandler's height. At
		// 1080 pixels, the header band is 129.6 tall and each label 216.
		float labelHeight = (float)Screen.height * 0.2f;
		float headerHeight = ScreenHandler.getScreenHeight() * 0.12f;
		GUI.color = new Color(1f, 1f, 1f, this.m_baseAlpha * 0.3f);
		GUI.DrawTexture(new Rect(0f, 0f, (float)Screen.width, headerHeight), this.m_blankTexture, ScaleMode.StretchToFill, true, 0f);
		GUI.color = new Color(1f, 1f, 1f, this.m_baseAlpha);
		style.font = this.m_bigText;
		style.alignment = TextAnchor.MiddleLeft;
		// The header text is inset by a quarter of the header height, about 32 pixels at 1080.
		GUI.Label(new Rect(headerHeight * 0.25f, 0f, (float)ScreenHandler.getScreenWidth(), headerHeight), "RESET GAME");
		style.font = this.m_bigText;
		style.alignment = TextAnchor.MiddleCenter;
		// Each label is centred on a fraction of the height: at 1080, "WARNING!!" is centred at
		// 216, so its box starts at 216 - 108 = 108.
		GUI.Label(new Rect(0f, ScreenHandler.getScreenHeight() * 0.2f - labelHeight / 2f, (float)Screen.width, labelHeight), "WARNING!!");
		style.font = this.m_mediumText;
		style.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect(0f, ScreenHandler.getScreenHeight() * 0.4f - labelHeight / 2f, (float)Screen.width, labelHeight), "This will delete all save data!!\nYou will lose all progress and unlocks!!");
		foreach (dalberenButton button in this.m_buttons)
		{
			if (button != null)
			{
				button.OnGUI();
			}
		}
	}
}
