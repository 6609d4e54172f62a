/*
 * Keeps in player prefs the highest score passed in; none stored reads as 0.
 */
using UnityEngine;

public static class BestScoreManager
{
	public static void SaveBestScore(int score)
	{
		if(score > GetBestScore()){
			PlayerPrefs.SetInt("BestScore", score);
		}
	}

	public static int GetBestScore()
	{
		return PlayerPrefs.GetInt("BestScore");
	}
}
