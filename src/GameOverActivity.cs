/*
 * Game-over popup: on start it stops the music, raises "Lose", discards the saved level, updates
 * the best and per-difficulty high scores, and publishes display variables before showing why the
 * player lost. Restart reapplies the level's difficulty and pops the popup, and Exit loads the
 * menu scene.
 */
using UnityEngine;
using Pikachu;

public class GameOverActivity : PopUpActivityBase
{
	public override void OnStart ()
	{
		base.OnStart ();
		
		SoundManager.PlaySFX("onet_gameover");
		SoundManager.SetCrossDuration(2.0f);
		SoundManager.StopMusic();
		
		Pi.G.RaiseEvent("Lose", null, currentLevel);

		// Only the global reference and the saved data are cleared; currentLevel is still read
		// below for scores and round.
		Variables.CurrentLevel = null;
		Level.DeleteSavedData();
		
		BestScoreManager.SaveBestScore(currentLevel.Score);
		
		int highScore = PikachuTool.GetHighScore(currentLevel.DifficultyMode);
		// The stored record only grows, for example stored 500 and score 620 saves and shows 620,
		// while a score of 400 shows 500.
		if (currentLevel.Score > highScore) {
			highScore = currentLevel.Score;
			PikachuTool.SetHighScore(currentLevel.DifficultyMode, highScore);
		}
		
		Pi.G.SetVar("HighScore", highScore.ToString());
		
		string lastRound = currentLevel.LevelRound.ToString();
		lastRound += currentLevel.DifficultyMode == DifficultyMode.Hard ? " Hard" : " Normal";
		Pi.G.SetVar("LastRound", lastRound);
		
		Pi.G.SetVar("GrowScore", currentLevel.Score.ToString());
		
		// Remaining time at or below float.Epsilon counts as a time-out; anything else means no
		// moves were left.
		if (currentLevel.TimeRemain <= float.Epsilon) {
			MessageDisplay.Instance.ShowMessage("Time Out, You Lose!", 1f, 1f, 1f);
		} else {
			MessageDisplay.Instance.ShowMessage("No More Move, You Lose!", 1f, 1f, 1f);
		}
		
		StartCoroutine(FadeIn(1.7f, 0.8f));
		
		MainObject.transform.localPosition = 1440f * Vector3.right;
	}
	
	public void HandleRestart()
	{
		// Reapplies the same difficulty so the restarted game keeps the mode that was lost.
		if (currentLevel.DifficultyMode == DifficultyMode.Normal) {
			PikachuTool.SetNormalMode();
		} else {
			PikachuTool.SetHardMode();
		}
		
		Pi.G.App.PopActivity();
	}
	
	public void HandleExit()
	{
		Application.LoadLevel("Menu");
	}
}
