/*
 * Reads and writes the player's coin total and unlock flags as PlayerPrefs ints, with flags stored
 * as 1 or 0 and a missing key read as 0 or false; every setter goes through saveInt, whose save
 * argument decides whether PlayerPrefs.Save writes to disk now or the value waits in memory for a
 * later Save.
 */
using UnityEngine;

/// <summary>
/// The player's coins, cars, level 2 and rating in PlayerPrefs; save writes them out at once.
/// </summary>
public class SecureSaveGameManager
{
	public static int getTotalCoins()
	{
		return PlayerPrefs.GetInt("totalCoins", 0);
	}

	public static void saveTotalCoins(int coins, bool save)
	{
		saveInt("totalCoins", coins, save);
	}

	public static bool getHasCar2() { return getBool("hasCar2"); }
	public static bool getHasCar3() { return getBool("hasCar3"); }
	public static bool getHasCar4() { return getBool("hasCar4"); }
	public static bool getHasCar5() { return getBool("hasCar5"); }
	public static bool getHasLevel2() { return getBool("hasLevel2"); }
	public static bool getRatedApp() { return getBool("ratedApp"); }

	public static void saveHasCar2(bool has, bool save) { saveInt("hasCar2", has ? 1 : 0, save); }
	public static void saveHasCar3(bool has, bool save) { saveInt("hasCar3", has ? 1 : 0, save); }
	public static void saveHasCar4(bool has, bool save) { saveInt("hasCar4", has ? 1 : 0, save); }
	public static void saveHasCar5(bool has, bool save) { saveInt("hasCar5", has ? 1 : 0, save); }
	public static void saveHasLevel2(bool has, bool save) { saveInt("hasLevel2", has ? 1 : 0, save); }
	/// <summary>
	/// saveRatedApp always passes false, so the rating is not written to disk until some other Save
	/// runs.
	/// </summary>
	public static void saveRatedApp(bool rated) { saveInt("ratedApp", rated ? 1 : 0, false); }

	static bool getBool(string key)
	{
		// Only exactly 1 counts as true; any other stored int, such as 2, reads false.
		return PlayerPrefs.GetInt(key, 0) == 1;
	}

	static void saveInt(string key, int value, bool save)
	{
		PlayerPrefs.SetInt(key, value);
		if (save)
			PlayerPrefs.Save();
	}
}
