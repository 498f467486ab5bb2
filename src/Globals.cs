/// <summary>
/// The game's shared state: the store's product ids, the coins, the chosen car and what the player owns.
/// </summary>
public class Globals
{
	public const string LEVEL2 = "level2";
	public const string CAR_PREM = "car_prem";
	public const string CASH_1X = "cash_1x";
	public const string CASH_15X = "cash_15x";
	public const string CASH_25X = "cash_25x";
	public const string REMOVE_ADS = "remove_ads";

	public static int totalCoins;
	public static int selectedCar;
	public static bool openedMainMenu;
	public static bool hasRemoveAds;

	public static bool hasCar2 = SecureSaveGameManager.getHasCar2();
	public static bool hasCar3 = SecureSaveGameManager.getHasCar3();
	public static bool hasCar4 = SecureSaveGameManager.getHasCar4();
	public static bool hasCar5 = SecureSaveGameManager.getHasCar5();
	public static bool hasLevel2 = SecureSaveGameManager.getHasLevel2();
}
