public enum Level { JAPAN, SUBURB, DESERT }

public enum ControllerMode { ANALOG, DIGITAL, WHEEL }

public enum AccelerationMode { MANUAL, AUTO }

/// <summary>
/// What the menu hands on to the game scene: the level, the car's speed and score multiplier, the controls.
/// </summary>
public class GameStateManager
{
	public static Level selectedLevel;
	public static string menuToLoad;
	public static int scoreMultiplier;
	public static int carSpeed;
	public static ControllerMode controllerMode;
	public static AccelerationMode accelerationMode;
}
