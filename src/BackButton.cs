using UnityEngine;

/// <summary>
/// Car 2 for videos: PlayerPrefs "ads" counts the videos still to watch.
/// </summary>
public class BackButton
{
	public static void Car2PlayerPrefs()
	{
		int ads = PlayerPrefs.GetInt("ads", 3);
		if (ads > 0)
			PlayerPrefs.SetInt("ads", ads - 1);
	}

	public static void SetAds(GameObject buyButton)
	{
		if (PlayerPrefs.GetInt("ads", 3) > 0)
			return;
		Globals.hasCar2 = true;
		SecureSaveGameManager.saveHasCar2(true, true);
		buyButton.SetActive(false);
	}
}
