/*
 * Level-complete popup: on start it adds a time bonus to the score, grants a shuffle, saves the
 * level and publishes stats, then Present fades in and animates the score counting up while the
 * time bar drains. Next level sends a load descriptor and pops the popup after fading out.
 */
using System.Collections;
using Pikachu;
using UnityEngine;

public class LevelCompleteActivity : PopUpActivityBase
{
	private int _plusScore;
	private int _startScore;
	
	public override void OnStart()
	{
		base.OnStart();
		
		SoundManager.SetCrossDuration(2.0f);
		SoundManager.StopMusic();
		
		Pi.G.RaiseEvent("Win", null, currentLevel);
		
		// Grants one shuffle per win, capped at 9.
		if(currentLevel.ShuffleRemain < 9){
			currentLevel.ShuffleRemain++;
		}
		
		_startScore = currentLevel.Score;
		
		// The bonus is whole seconds left plus 100, for example 37.8 s gives 37 + 100 = 137.
		_plusScore = Mathf.FloorToInt(currentLevel.TimeRemain);
		_plusScore += 100;
		currentLevel.Score += _plusScore;
		
		// Saved after the bonus is added, so the stored score already includes it.
		currentLevel.Save();
		
		Pi.G.SetVar("HintUsed", currentLevel.HintUsed.ToString());
		Pi.G.SetVar("ShuffleUsed", currentLevel.ShuffleUsed.ToString());
		
		// The display starts at the old score and Present counts it up to the new one.
		Pi.G.SetVar("GrowScore", _startScore.ToString());
		Pi.G.SetVar("CurrentScore", "000000");
		
		BestScoreManager.SaveBestScore(currentLevel.Score);
		
		MessageDisplay.Instance.ShowMessage("Well Done!", 1f, 1f, 1f);
		
		StartCoroutine(Present());
	}
	
	private IEnumerator Present()
	{
		yield return StartCoroutine(FadeIn(0.5f, 0.5f));
		
		SoundManager.PlaySFX("onet_finish");
		float elapsed = 0;
		float duration = 1.3f;
		
		while (elapsed < duration) {
			elapsed += Time.deltaTime;
			// The bar drains linearly to zero over 1.3 s, and halfway through (0.65 s) with a
			// start of 1000 and a bonus of 137 the score shows floor(1068.5) = 1068.
			float timeRemain = currentLevel.TimeRemain * (1 - elapsed / duration);
			Pi.G.SetVar("TimeBarFilledAmount", timeRemain / currentLevel.TimeLimit);
			
			int growScore = Mathf.FloorToInt(_startScore + elapsed/duration * _plusScore);
			Pi.G.SetVar("GrowScore", growScore.ToString());
			yield return null;
		}
		
		// The last frame can push elapsed past duration, so the exact final values are set after
		// the loop.
		int finalGrowScore = _startScore + _plusScore;
		Pi.G.SetVar("GrowScore", finalGrowScore.ToString());
		Pi.G.SetVar("TimeBarFilledAmount", 0f);
	}
	
	public void HandleNextLevelClick()
	{
		LevelLoadDescriptor descriptor = new LevelLoadDescriptor();
		// The next level is requested from currentLevel before the fade, and the popup pops only
		// once the fade-out callback runs.
		descriptor.LoadNextLevel(currentLevel);
		descriptor.Send();
		
		StartCoroutine(FadeOut(0.5f, 0.5f, FadeOutCallback));
	}
	
	private void CancelFadeIn()
	{
	}
	
	private void FadeOutCallback()
	{
		Pi.G.App.PopActivity();
	}
}
