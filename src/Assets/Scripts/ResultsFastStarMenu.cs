/*
 * Shows an award screen for the fast star: a dimmed background, a sliding title, a star growing
 * from the screen centre, and one button that leads back to the results menu. Initialise loads
 * fonts by screen class, finds a tagged star particle system and builds the button from
 * ResultsMenuSystem textures. Enter restarts the button, the particles and the award sound, and
 * lowers the level music to 0.3; Exit stops them and restores full volume. Update advances the
 * particles and the star scales. On a proceed key, the left arrow or a button press, it hands back
 * the results menu and asks the button to exit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ResultsFastStarMenu : BaseMenu
{
	private dalberenButton m_coolButton;

	private List<dalberenButton> m_buttons;

	private bool m_active;

	private BaseMenu m_returnMenu;

	private Font m_bigText;

	private Font m_mediumText;

	private Font m_smallText;

	/// <summary>
	/// Screen scale cached in Initialise and used for layout in Initialise, Draw and the
	/// placeholder banner.
	/// </summary>
	private float m_scale = 1f;

	private Texture m_starTexture;

	private Texture m_dropShadow512x128;

	/// <summary>
	/// Grow-in factors for three stars. Enter drops each one to 0 when the last run earned that
	/// star, and Update raises them back toward 1.
	/// </summary>
	private float m_completeScale = 1f;

	private float m_perfectScale = 1f;

	private float m_fastScale = 1f;

	/// <summary>
	/// Found by tag in Initialise. When no object carries the tag, every particle call below is
	/// skipped.
	/// </summary>
	private GameObject m_starParticleGO;

	private ParticleSystem m_starParticleSystem;

	public override void Initialise()
	{
		ScreenHandler.poke();
		this.m_scale = ScreenHandler.getScale();
		if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
		{
			this.m_bigText = (Font)Resources.Load("Fonts/Asap40/Asap40");
			this.m_mediumText = (Font)Resources.Load("Fonts/Asap30/Asap30");
			this.m_smallText = (Font)Resources.Load("Fonts/Asap20/Asap20");
		}
		else if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge)
		{
			this.m_bigText = (Font)Resources.Load("Fonts/Asap80/Asap80");
			this.m_mediumText = (Font)Resources.Load("Fonts/Asap60/Asap60");
			this.m_smallText = (Font)Resources.Load("Fonts/Asap40/Asap40");
		}
		else
		{
			this.m_bigText = (Font)Resources.Load("Fonts/Asap60/Asap60");
			this.m_mediumText = (Font)Resources.Load("Fonts/Asap40/Asap40");
			this.m_smallText = (Font)Resources.Load("Fonts/Asap30/Asap30");
		}
		this.m_dropShadow512x128 = ResultsMenuSystem.Instance.g_dropShadow512x128;
		this.m_starParticleGO = GameObject.FindGameObjectWithTag("StarParticleSystem");
		if (this.m_starParticleGO)
		{
			this.m_starParticleSystem = this.m_starParticleGO.GetComponent<ParticleSystem>();
		}
		this.m_buttons = new List<dalberenButton>();
		int bottomMargin = (int)(64f * this.m_scale);
		int shadowSize = (int)(16f * this.m_scale);
		int shadowOffset = (int)(8f * this.m_scale);
		float shadowAlpha = 0.3f;
		// Button placement uses the next-level texture's height rather than the cool texture's,
		// scaled by the screen.
		float buttonHeight = (float)ResultsMenuSystem.Instance.g_nextLVLUnpressedTexture.height;
		buttonHeight *= this.m_scale;
		// The cool button sits at three quarters of the width. At scale 1 on a 1080-pixel screen
		// with a 128-pixel texture, its centre is 1080 - 64 - 64 = 952.
		this.m_coolButton = new dalberenButton(ResultsMenuSystem.Instance.g_coolUnpressedTexture, this.m_dropShadow512x128, ScreenHandler.getScreenWidth() * 3 / 4, (int)((float)ScreenHandler.getScreenHeight() - buttonHeight * 0.5f - (float)bottomMargin * 1f), shadowSize, shadowAlpha, shadowOffset);
		this.m_buttons.Add(this.m_coolButton);
		this.m_coolButton.m_scale = this.m_scale;
		this.m_coolButton.m_hitScaleX = 1.1f;
		this.m_coolButton.m_hitScaleY = 2f;
		this.m_coolButton.SetSpawnDelay(0.6f);
		this.m_starTexture = ResultsMenuSystem.Instance.g_starTexture;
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
		if (SuperCore.instance().didLastEarnCompleteStar())
		{
			this.m_completeScale = 0f;
		}
		if (SuperCore.instance().didLastEarnPerfectStar())
		{
			this.m_perfectScale = 0f;
		}
		if (SuperCore.instance().didLastEarnFastStar())
		{
			this.m_fastScale = 0f;
		}
		// Stop, Clear, then Play restarts the effect with no particles left over from an earlier
		// visit.
		if (this.m_starParticleSystem)
		{
			this.m_starParticleSystem.Stop();
			this.m_starParticleSystem.Clear();
			this.m_starParticleSystem.Play();
		}
		if (ResultsMenuSystem.Instance.g_awardStingGO)
		{
			ResultsMenuSystem.Instance.g_awardStingGO.audio.Play();
		}
		// Music stays lowered while this screen is up; Exit sets it back to 1.
		LevelMusicManagerScript.instance.SetVolume(0.3f);
		this.m_active = true;
	}

	public override void Exit()
	{
		if (this.m_starParticleSystem)
		{
			this.m_starParticleSystem.Stop();
			this.m_starParticleSystem.Clear();
		}
		if (ResultsMenuSystem.Instance.g_awardStingGO)
		{
			ResultsMenuSystem.Instance.g_awardStingGO.audio.Stop();
		}
		LevelMusicManagerScript.instance.SetVolume(1f);
	}

	public override BaseMenu Update(float timeDelta)
	{
		base.Update(timeDelta);
		BaseMenu result = this;
		if (this.m_starParticleSystem)
		{
			// The particles are advanced by hand with this menu's time step, children included and
			// without restarting.
			this.m_starParticleSystem.Simulate(timeDelta, true, false);
		}
		if (this.m_active)
		{
			// Each scale rises by 1.5 per second and is clamped to 1. A scale reset to 0 reaches 1
			// after about 0.67 seconds, and scales left at 1 stay there.
			this.m_completeScale += timeDelta * 1.5f;
			this.m_perfectScale += timeDelta * 1.5f;
			this.m_fastScale += timeDelta * 1.5f;
			this.m_completeScale = Mathf.Clamp(this.m_completeScale, 0f, 1f);
			this.m_perfectScale = Mathf.Clamp(this.m_perfectScale, 0f, 1f);
			this.m_fastScale = Mathf.Clamp(this.m_fastScale, 0f, 1f);
			bool exiting = false;
			bool handled = false;
			if (!handled)
			{
				bool leftPressed = Input.GetKeyDown(KeyCode.LeftArrow);
				bool proceedPressed = Input.GetKeyDown(KeyCode.RightArrow);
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
				// The left arrow and every proceed input lead to the results menu. This screen has
				// no separate back input.
				if (leftPressed || proceedPressed)
				{
					result = ResultsMenuSystem.Instance.getResultsMenu();
					exiting = true;
					handled = true;
				}
			}
			if (!handled)
			{
				foreach (dalberenButton button in this.m_buttons)
				{
					// Any button press starts the exit, but only the cool button changes the
					// result. The first pressed button ends the loop.
					if (button != null && button.Update(timeDelta))
					{
						if (button == this.m_coolButton)
						{
							result = ResultsMenuSystem.Instance.getResultsMenu();
						}
						exiting = true;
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
			// The cool button is the only entry, so once it reports inactive, the stored return
			// menu is handed back.
			if (this.m_buttons[0].isInactive())
			{
				result = this.m_returnMenu;
			}
		}
		return result;
	}

	public override void Draw()
	{
		// Star size and alpha come from ResultsMenuSystem curves sampled at the menu timer. Alpha
		// is read at twice the timer, so it moves through its curve at double speed.
		float starScale = ResultsMenuSystem.Instance.m_starAppearCurve.Evaluate(this.m_baseTimer);
		float alpha = ResultsMenuSystem.Instance.m_starAppearAlphaCurve.Evaluate(this.m_baseTimer * 2f);
		float fade = this.m_baseTimer;
		fade = dalberenUtility.easeIn(fade, 0f, 1f, 0.6f);
		// The black overlay reaches 30% opacity as the eased fade approaches 1.
		GUI.color = new Color(0f, 0f, 0f, 0.3f * fade);
		GUI.DrawTexture(new Rect(0f, 0f, (float)Screen.width, (float)Screen.height), ResultsMenuSystem.Instance.g_blankTexture, ScaleMode.StretchToFill, true, 0f);
		float scale = this.m_scale * 1f;
		GUIStyle style = GUI.skin.GetStyle("Label");
		style.alignment = TextAnchor.MiddleCenter;
		style.font = this.m_bigText;
		float starWidth = (float)this.m_starTexture.width * scale;
		float starHeight = (float)this.m_starTexture.height * scale;
		float width = (float)Screen.width * 1f;
		float height = (float)Screen.height * 0.2f;
		float titleOffset = ResultsMenuSystem.Instance.m_titleAppearCurve.Evaluate(this.m_baseTimer);
		// The title offset is the curve value times -20% of the screen height. A value of 1 on a
		// 1080-pixel screen lifts both title lines by 216 pixels.
		titleOffset *= (float)Screen.height * -0.2f;
		GUI.color = new Color(1f, 1f, 1f, 1f * alpha);
		GUI.Label(new Rect(0f, 0f + titleOffset, width, height), "You Got The Fast Star!!");
		GUI.color = new Color(1f, 1f, 1f, 1f * alpha);
		style.font = this.m_mediumText;
		GUI.Label(new Rect(0f, (float)Screen.height * 0.1f + titleOffset, width, height), "Very Well Done!");
		// The star stays centred while it scales: a 256-pixel star at starScale 0.5 on a 1920-wide
		// screen is 128 wide and starts at 960 - 64 = 896.
		float x = (float)ScreenHandler.getScreenWidth() * 0.5f - starWidth * 0.5f * starScale;
		float y = (float)ScreenHandler.getScreenHeight() * 0.5f - starHeight * 0.5f * starScale;
		Rect position = new Rect(x, y, starWidth * starScale, starHeight * starScale);
		GUI.color = new Color(1f, 1f, 1f, alpha);
		GUI.DrawTexture(position, this.m_starTexture, ScaleMode.StretchToFill, true);
		foreach (dalberenButton button in this.m_buttons)
		{
			if (button != null)
			{
				button.OnGUI();
			}
		}
	}

	public void DrawPlaceholderMessage()
	{
		float baseAlpha = this.m_baseAlpha;
		GUIStyle style = GUI.skin.GetStyle("Label");
		style.alignment = TextAnchor.UpperLeft;
		style.font = this.m_bigText;
		float width = ScreenHandler.getScreenWidth() * 1f;
		// The line height is read while the big font is set, and it is reused for both lines
		// below.
		float lineHeight = style.lineHeight;
		float startY = 0f * this.m_scale;
		float startX = 20f * this.m_scale;
		float x = startX;
		float y = startY;
		style.font = this.m_smallText;
		float offsetY = 0.05f;
		GUI.color = new Color(0f, 0f, 0f, baseAlpha * 0.6f);
		// The dark band covers 55% to 80% of the screen height at 60% of the base alpha.
		GUI.DrawTexture(new Rect(0f, (float)ScreenHandler.getScreenHeight() * (0.5f + offsetY), (float)Screen.width, (float)ScreenHandler.getScreenHeight() * 0.25f), ResultsMenuSystem.Instance.g_blankTexture, ScaleMode.StretchToFill, true, 0f);
		x = (float)ScreenHandler.getScreenWidth() * 0f;
		y = (float)ScreenHandler.getScreenHeight() * (0.55f + offsetY);
		string text = "Placeholder Screen!!";
		string text2 = "Work In Progress!!";
		style.font = this.m_bigText;
		style.alignment = TextAnchor.MiddleCenter;
		GUI.color = new Color(0f, 0f, 0f, baseAlpha);
		// Each line is drawn twice, black two pixels lower and then white on top, to give a drop
		// shadow.
		GUI.Label(new Rect(x, y + 2f, width, lineHeight), text);
		GUI.color = new Color(1f, 1f, 1f, baseAlpha);
		GUI.Label(new Rect(x, y, width, lineHeight), text);
		x = (float)ScreenHandler.getScreenWidth() * 0f;
		// The second line sits at 67% of the height, seven points below the first line at 60%.
		y = (float)ScreenHandler.getScreenHeight() * (0.62f + offsetY);
		style.font = this.m_mediumText;
		style.alignment = TextAnchor.MiddleCenter;
		GUI.color = new Color(0f, 0f, 0f, baseAlpha);
		GUI.Label(new Rect(x, y + 2f, width, lineHeight), text2);
		GUI.color = new Color(1f, 1f, 1f, baseAlpha);
		GUI.Label(new Rect(x, y, width, lineHeight), text2);
	}
}
