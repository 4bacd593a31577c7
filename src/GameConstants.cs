/// <summary>
/// State kept across scene loads, and the PlayerPrefs keys the menu and the level share.
/// </summary>
public class GameConstants {
	public static int vehicleNo;
	public static bool isWatchVideoPlayLevel;
	public static bool GameJustStarted = true;
	public const string unlockLevelPref = "unlockLevelPref";
	public const string currentLevelPref = "currentLevelPref";
}
