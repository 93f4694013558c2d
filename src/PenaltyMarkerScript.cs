/*
 * Shows a red "+1s Penalty!" label that floats up from a point above a helicopter and fades out
 * over two seconds. It is a plain class, so its owner calls Initialise once, Spawn to start a
 * marker, Update each frame and Draw during a GUI pass.
 */
using UnityEngine;

public class PenaltyMarkerScript
{
	private float m_duration = 2.0f;
	private float m_riseAmount = 1.0f;
	private float m_alpha = 1f;

	private bool m_active;

	public GameObject m_helicopter;

	public float m_offset;

	private float m_timer;
	private float m_rise;

	private Font m_smallText;

	public void Initialise()
	{
		ScreenHandler.poke();
		
		// fonts
		if(ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
		{
			m_smallText = Resources.Load("Fonts/Asap20/Asap20") as Font;
		}
		else if(ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge)
		{
			m_smallText = Resources.Load("Fonts/Asap40/Asap40") as Font;
		}
		else
		{
			m_smallText = Resources.Load("Fonts/Asap30/Asap30") as Font;
		}

		m_timer = 0;
		m_rise = 0;
	}

	/// <summary>
	/// Restarts the marker even while one is showing; the helicopter reference is dereferenced in
	/// every Draw while active.
	/// </summary>
	public void Spawn(GameObject helicopterGO, float offset)
	{
		m_active = true;

		m_helicopter = helicopterGO;
		m_offset = offset;

		m_timer = 0;
		m_rise = 0;
	}

	public void Update()
	{
		if(m_active)
		{
			m_timer += Time.deltaTime;

			// Once the timer passes the two-second duration the marker stops drawing.
			if(m_timer > m_duration)
				m_active = false;
			else
			{
				// dynamics
				float x = dalberenUtility.easeIn(m_timer, 0, 1, m_duration);
				// Both values come from the eased fraction x: the label rises by m_riseAmount
				// times x world units and its alpha is 1 − x.
				m_rise = m_riseAmount * x;
				m_alpha = 1 - x;
			}
		}
	}

	public void Draw()
	{
		if(m_active)
		{
			// project position above helicopter
			Vector3 position = m_helicopter.transform.position + new Vector3(0, m_offset + m_rise, 0);

			Vector3 screenPos = Camera.main.WorldToScreenPoint(position);

			// Screen points count y from the bottom while GUI rects count from the top, so y is
			// flipped.
			screenPos.y = Screen.height - screenPos.y;

			// heading text
			GUIStyle gs = GUI.skin.GetStyle("Label");
			gs.alignment = TextAnchor.MiddleCenter;

			// small heading text
			gs.font = m_smallText;
			
			float widthSmall = Screen.width * 1;
			float heightSmall = Screen.height * 0.2f;
			
			// small heading text
			gs.font = m_smallText;
			
			// A full-width rect 20% of the screen tall is centred on the projected point, and
			// centred alignment keeps the text on it.
			float currentXSmall = screenPos.x - (widthSmall * 0.5f);
			float currentYSmall = screenPos.y - 0.5f * heightSmall;

			GUI.contentColor = new Color(1, 0, 0, m_alpha);

			GUI.Label (new Rect(currentXSmall, currentYSmall, widthSmall, heightSmall), "+1s Penalty!");
		}
	}
}
