using UnityEngine;

//Shows the level time, penalties included, while the level is played
public class TimerScript : MonoBehaviour
{
	public static TimerScript instance = null;

	//How long the time takes to fade out at the end of the level
	public float m_fadeDuration = 1.0f;

	private GameMonitorScript m_gameMonitorScript;
	private Font m_timeText;

	private bool m_visible;
	private bool m_fading;
	private float m_alpha;

	//Real time, as the game time stops at the end of the level
	private float m_lastRealTime;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		ScreenHandler.poke();

		m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;

		if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
		{
			m_timeText = (Font)Resources.Load("Fonts/Asap30/Asap30");
		}
		else if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge)
		{
			m_timeText = (Font)Resources.Load("Fonts/Asap60/Asap60");
		}
		else
		{
			m_timeText = (Font)Resources.Load("Fonts/Asap40/Asap40");
		}

		m_visible = false;
		m_fading = false;
		m_alpha = 1.0f;
		m_lastRealTime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		float realTime = Time.realtimeSinceStartup;
		float timeDelta = realTime - m_lastRealTime;
		m_lastRealTime = realTime;

		if (m_fading)
		{
			m_alpha -= timeDelta / m_fadeDuration;
			if (m_alpha <= 0.0f)
			{
				m_alpha = 0.0f;
				m_fading = false;
				m_visible = false;
			}
		}
	}

	void OnGUI()
	{
		if (Event.current.type.Equals(EventType.Repaint) == false)
			return;

		if (m_visible)
		{
			float scale = ScreenHandler.getScale();
			float edge = 16.0f * scale;

			GUIStyle gs = GUI.skin.GetStyle("Label");
			gs.alignment = TextAnchor.UpperRight;
			gs.font = m_timeText;

			//top right, clear of the pause buttons
			GUI.color = new Color(1.0f, 1.0f, 1.0f, m_alpha);
			GUI.Label(new Rect(0.0f, edge, ScreenHandler.getScreenWidth() - edge, gs.lineHeight),
			          dalberenUtility.timeToString(m_gameMonitorScript.getTotalLevelTime()));
		}
	}

	public void show()
	{
		m_visible = true;
		m_fading = false;
		m_alpha = 1.0f;
	}

	public void hide()
	{
		m_visible = false;
		m_fading = false;
	}

	public void startFade()
	{
		m_fading = true;
	}
}
