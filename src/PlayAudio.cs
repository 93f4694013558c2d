using UnityEngine;

public class PlayAudio : MonoBehaviour
{
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    /// <summary>
    /// Plays this object's AudioSource, which must be attached.
    /// </summary>
    public void TriggerSound()
    {
        audio.Play();
    }
}
