using UnityEngine;

/// <summary>
/// The scene object "SoundManager": the game's sound and music volumes.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static float soundVolume = 1;
	public static float musicVolume = 1;

	public void setSoundVolume(float volume)
	{
		soundVolume = volume;
	}

	public void setMusicVolume(float volume)
	{
		musicVolume = volume;
	}
}
