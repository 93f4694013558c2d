using UnityEngine;

#region LevelMenuSystem
// The menu loop of the level's menu systems (pause, results): it runs on real time,
// as the game time is stopped while they show. T is the system itself, for its Instance.
public class LevelMenuSystem<T>: MonoBehaviour where T: LevelMenuSystem<T>
{
	#region Members
	protected bool m_active;
	
	float m_lastTime;

	BaseMenu m_currentMenu;
	protected BaseMenu m_nextMenu;
	#endregion

	#region Methods
	
	static T instance;
	public static T Instance
	{
		get { return instance; }
	}
	
	public void OnApplicationQuit()
	{
		instance = null;
	}

	// System Methods
	
	// Set here, as the menus' Initialise reads it
	void Awake ()
	{
		instance = (T)this;
	}
	
	// Called from Start, once the menus are initialised
	protected void startMenu(BaseMenu firstMenu, bool active)
	{
		m_active = active;
		m_currentMenu = null;		
		m_nextMenu = firstMenu;
		m_lastTime = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update ()
	{	
		float time = Time.realtimeSinceStartup;
		float timeDelta = time - m_lastTime;
		m_lastTime = time;
			
		if (m_active == true)
		{			
			if (m_currentMenu != m_nextMenu)
			{
				if (m_currentMenu != null)
					m_currentMenu.Exit();
				
				m_currentMenu = m_nextMenu;
				
				if (m_currentMenu != null)
					m_currentMenu.Enter();
			}
					
			if (m_currentMenu != null)
				m_nextMenu = m_currentMenu.Update(timeDelta);
		}
		
	}

	void OnGUI ()
	{	
		if (Event.current.type.Equals(EventType.Repaint) == false)
			return;
		
		if (m_active == true)
		{
			if (m_currentMenu != null)
				m_currentMenu.Draw();
		}
	}
	
	public virtual void Activate()
	{
		m_active = true;
	}
	
	public void Deactivate()
	{
		m_active = false;
	}
	#endregion
}
#endregion
