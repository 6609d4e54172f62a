/*
 * Main menu screen. It enables the resume button only when a saved game exists, starts loading the
 * saved game, and fades out before swapping in the difficulty menu. For the leaderboard it chains
 * three steps: sign in if needed, report the best score if it changed, then show the leaderboard.
 */
using UnityEngine;
using System;

public class MainMenuFragment : MenuFragmentBase
{
	
	public GameObject ResumeButton;
	public GameObject ResumeButtonDisabled;
	
	/// <summary>
	/// No report is sent when the best score equals this value.
	/// </summary>
	static public int ReportedScore = 0;
	
	public override void OnAttach()
	{	
		base.OnAttach();
		
		if(Variables.SavedGameAvailable){
			ResumeButton.SetActive(true);
			ResumeButtonDisabled.SetActive(false);
		}else{
			ResumeButton.SetActive(false);
			ResumeButtonDisabled.SetActive(true);
		}
	}

	public void HandleResumeClick()
	{				 
		LevelLoadDescriptor ld = new LevelLoadDescriptor();
		ld.LoadSaved = true;
		
		ld.Send(); 
		
		RequestPlaySceneLoad();
	}
	
	public void HandlePlayClick()
	{
		StartCoroutine(FadeOut());
		// Delaying the switch by FadeTime lets the fade-out coroutine, which runs about that long,
		// finish first.
		Invoke("SwitchToDifficultyMenu",FadeTime);
	}
	
	void SwitchToDifficultyMenu()
	{
		Pi.PiActivity.FragmentTransaction transaction = Activity.StartTransaction();
		transaction.Remove(this);
		transaction.Add(Activity.GetFragment("DifficultyMenu"));
		transaction.AddToBackStack();
		transaction.Commit();
	}
	
	public void HandleLeaderboardClick() 
	{
		Debug.Log("Show the leaderboard");

		Action showLeader = 
			(() => {
				GPlayService.ShowLeaderboard(null);
		});
		
		if(GPlayService.IsAuthenticated){
			ReportScore(showLeader);
		}else{	
			Authenticate(()=>{
				ReportScore(showLeader);
			});
		}
	}
	
	void ReportScore(Action callBack)
	{
		var bestScore = BestScoreManager.GetBestScore();
		// If sign-in failed, this goes straight to the callback, so the leaderboard is still
		// requested.
		if(bestScore != ReportedScore && GPlayService.IsAuthenticated) {
			// The handler clears itself, so later score reports do not rerun this callback.
			GPlayService.OnReportScore = (o, s) => {
				callBack();
				GPlayService.OnReportScore = null;
			};
			GPlayService.ReportScore(GLeaderboard.StarScore, bestScore);
		}else{
			callBack();
		}
	}
	
	void Authenticate(Action callback)
	{
		if(GPlayService.IsAuthenticated){
			callback();
			return;
		}
		
		// The handler is set before Authenticate so a result is caught even if it comes during
		// that call. It runs the callback whether or not sign-in succeeded.
		GPlayService.OnAuthenticate = (o, s) => {
			GPlayService.OnAuthenticate = null;
			callback();
		};
		GPlayService.Authenticate(false);
	}
	
	public override void OnBackButton()
	{
		Pi.G.Exec("TriggerExit");
	}
}
