using UnityEngine;

public class GeneralUtils
{
	/// <summary>
	/// The game's page in the store, where the player rates it.
	/// </summary>
	public static void goToAppPage()
	{
		Application.OpenURL("market://details?id=" + Application.identifier);
	}

	public static void OpenSniperPage()
	{
		Application.OpenURL("market://search?q=sniper");
	}
}
