using UnityEngine;

/// <summary>
/// The options in PlayerPrefs: volumes, steering and acceleration mode.
/// </summary>
public class SaveGameManager
{
	public static void saveSoundVolume(float volume)
	{
		PlayerPrefs.SetFloat("soundVolume", volume);
	}

	public static void saveMusicVolume(float volume)
	{
		PlayerPrefs.SetFloat("musicVolume", volume);
	}

	public static void saveSteeringMode(string mode)
	{
		PlayerPrefs.SetString("steeringMode", mode);
	}

	public static void saveAccelerationMode(string mode)
	{
		PlayerPrefs.SetString("accelerationMode", mode);
	}
}
