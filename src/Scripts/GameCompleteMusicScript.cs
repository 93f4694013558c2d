/*
 * Keeps one persistent music player. The first instance to wake survives scene loads, and later
 * ones destroy themselves; Start also destroys other objects tagged MusicPlayer. SetVolume scales
 * the volume captured at wake, so 0.5 plays at half of it.
 */
using UnityEngine;

public class GameCompleteMusicScript : MonoBehaviour
{
	private static bool m_thereCanBeOnlyOne = false;
	private bool m_thisIsTheOne = false;

	public static GameCompleteMusicScript instance = null;

	private float m_originalVolume = 1.0f;
	
	private void Awake()
	{
		if(m_thereCanBeOnlyOne)
		{
			m_thisIsTheOne = false;
			UnityEngine.Object.Destroy(gameObject);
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
		
		GameObject[] players = GameObject.FindGameObjectsWithTag("MusicPlayer");
		foreach(GameObject player in players)
		{
			if(player != gameObject)
			{
				UnityEngine.Object.Destroy(player);
			}
		}
		
		if (SuperCore.instance().isMusicOn())
		{
			
		}
		else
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
		// Only the surviving instance clears the static flag, so a player created afterwards can
		// become the new one.
		if(m_thisIsTheOne)
		{
			m_thereCanBeOnlyOne = false;
		}
	}
}
