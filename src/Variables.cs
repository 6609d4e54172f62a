/*
 * Holds the round in play; a saved game counts whenever player prefs hold one.
 */
using Pikachu;

public static class Variables
{
	public static Level CurrentLevel;

	public static bool SavedGameAvailable
	{
		get
		{
			return Level.LoadSavedData() != null;
		}
	}
}
