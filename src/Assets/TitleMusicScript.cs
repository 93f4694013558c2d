using UnityEngine;

// The menu scenes' music: one player kept across the menu scenes.
public class TitleMusicScript : MusicPlayerScript<TitleMusicScript>
{
}
