using UnityEngine;

// The levels' music: one player kept across the level scenes.
public class LevelMusicManagerScript : MonoBehaviour 
{
	// Singleton
	// Just store the actual instance
	public static LevelMusicManagerScript instance = null;
	private static bool m_thereCanBeOnlyOne;
	
	private bool m_thisIsTheOne;
	
	private float m_originalVolume      = 1.0f;

	void Awake()
	{
		if(m_thereCanBeOnlyOne)
		{
			m_thisIsTheOne = false;
			Destroy(gameObject);
		}
		else
		{
			m_thisIsTheOne = true;
			
			m_thereCanBeOnlyOne = true;
			DontDestroyOnLoad(gameObject);
			
			instance = this;
			
			m_originalVolume = audio.volume;
		}
	}

	void Start() 
	{
		
		instance = this;
		
		Object[] objs = GameObject.FindGameObjectsWithTag("MusicPlayer");
		foreach(Object o in objs)
		{
			if (o != gameObject)
			{
				Destroy(o);
			}
		}
		
		if(SuperCore.instance().isMusicOn() == false)
		{
			this.audio.Stop();   	// then stop the current playing track
		}
	}
	
	public void SetVolume(float volume)
	{
		this.audio.volume = m_originalVolume * volume;
	}
	
	void OnDestroy()
	{
		if(m_thisIsTheOne)
		{
			m_thereCanBeOnlyOne = false;
		}
	}
}
