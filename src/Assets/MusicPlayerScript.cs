using UnityEngine;

// One music player kept across scenes, as CreditsMusicScript and GameCompleteMusicScript do it.
// T is the player itself, for its instance.
public class MusicPlayerScript<T> : MonoBehaviour where T : MusicPlayerScript<T>
{
	// Singleton
	// Just store the actual instance
	public static T instance = null;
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
			
			instance = (T)this;
			
			m_originalVolume = audio.volume;
		}
	}

	void Start() 
	{
		instance = (T)this;
		
		// Only one music player plays: the other scenes' players go.
		GameObject[] players = GameObject.FindGameObjectsWithTag("MusicPlayer");
		foreach(GameObject player in players)
		{
			if (player != gameObject)
			{
				Destroy(player);
			}
		}
		
		if(SuperCore.instance().isMusicOn() == false)
		{
			audio.Stop();
		}
	}
	
	public void StartMusic()
	{
		audio.Play();
	}	
	
	public void StopMusic()
	{
		audio.Stop();
	}
	
	public void SetVolume(float volume)
	{
		audio.volume = m_originalVolume * volume;
	}
	
	void OnDestroy()
	{
		if(m_thisIsTheOne)
		{
			m_thereCanBeOnlyOne = false;
		}
	}
}
