using UnityEngine;

// The levels' music: one player kept across the level scenes.
public class LevelMusicManagerScript : MusicPlayerScript<LevelMusicManagerScript>
{
}
