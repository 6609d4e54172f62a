/*
 * Starts a new run in the chosen mode as round 1 with score 0, the full round time and the
 * starting shuffles, and keeps one high score per mode, for example under HighScoreHard.
 */
using UnityEngine;

namespace Pikachu
{
	public static class PikachuTool
	{
		public static int GetHighScore(DifficultyMode mode)
		{
			return PlayerPrefs.GetInt("HighScore" + mode);
		}

		public static void SetHighScore(DifficultyMode mode, int score)
		{
			PlayerPrefs.SetInt("HighScore" + mode, score);
		}

		public static void SetNormalMode()
		{
			Variables.CurrentLevel = new Level(1, DifficultyMode.Normal, 0, Level.RoundTime, Level.StartShuffles);
		}

		public static void SetHardMode()
		{
			Variables.CurrentLevel = new Level(1, DifficultyMode.Hard, 0, Level.RoundTime, Level.StartShuffles);
		}
	}
}
