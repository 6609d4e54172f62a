/*
 * Static wrapper over Google Play Games, reached through Unity's Social API. Authenticate
 * activates the platform and then signs in, and most other calls first check IsAuthenticated.
 * Achievement and score calls report their outcome through static handler fields, passing a
 * success flag and the id. When the user is not signed in, those calls invoke the handler with
 * false at once and never reach the platform, while SignOut, ShowAchievements and ShowLeaderboard
 * simply do nothing. The GAchievement and GLeaderboard overloads only forward their Id.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class GPlayService 
{
    /// <summary>
    /// Each handler receives the success flag and the achievement or leaderboard id; a null handler
    /// is skipped.
    /// </summary>
    public static GPlayServiceHandler OnReportScore;
    public static GPlayServiceHandler OnRevealAchievement;
    public static GPlayServiceHandler OnUnlockAchievement;
    public static GPlayServiceHandler OnIncreaseAchievement;
    public static GPlayServiceHandler OnAuthenticate = null;



    /// <summary>
    /// Cached on first access and never refreshed, so the first read of PGPlatform must come after
    /// Activate has made Play Games the active Social platform, or the cast fails.
    /// </summary>
    static PlayGamesPlatform _playGamePlatform;

    public static PlayGamesPlatform PGPlatform
	{
		get
		{
            if (_playGamePlatform==null) {
                _playGamePlatform = (PlayGamesPlatform)Social.Active;
            }
			return _playGamePlatform;
		}
	}
	
	public static bool IsAuthenticated
	{
		get
		{
			return Social.localUser.authenticated;
		}
	}
	
	public static void Authenticate(bool isDebuglogEnable = false)
	{
		PlayGamesPlatform.DebugLogEnabled = isDebuglogEnable;
		// Must run before the PGPlatform read below so the cached cast sees PlayGamesPlatform.
		PlayGamesPlatform.Activate();
		// authenticate user:
		PGPlatform.localUser.Authenticate((bool success) => {
            if (OnAuthenticate!=null) {
                // Authentication has no id, so the second argument is null.
                OnAuthenticate(success,null);
            }
        });
 	}
	
	public static void SignOut()
	{
		if(IsAuthenticated)
		{
			PGPlatform.SignOut();
		}
	}
	
	public static void ShowAchievements()
	{
		if (IsAuthenticated)
		{
			PGPlatform.ShowAchievementsUI();
		}
	}

	public static void RevealAchievement(string achievementId)
	{
		if (IsAuthenticated)
		{
			// Reporting 0.0 progress reveals a hidden achievement without advancing it.
			PGPlatform.ReportProgress(achievementId, 0.0, (bool success) => {
                if (OnRevealAchievement != null) {
                    OnRevealAchievement(success, achievementId);
                }
            });
		}
        else
        {
            if (OnRevealAchievement != null)
            {
                OnRevealAchievement(false, achievementId);
            }
        }
	}
	
	public static void RevealAchievement(GAchievement achievement)
	{
		RevealAchievement(achievement.Id);
	}
	
	public static void UnlockAchievement(string achievementId)
	{
		if (IsAuthenticated)
		{
			// 100.0 percent unlocks the achievement outright.
			PGPlatform.ReportProgress(achievementId, 100.0, (bool success) => {
                if (OnUnlockAchievement != null) {
                    OnUnlockAchievement(success, achievementId);
                }
            });
		}else{
            if (OnUnlockAchievement != null)
            {
                OnUnlockAchievement(false, achievementId);
            }
        }
	}
	
	public static void UnlockAchievement(GAchievement achievement)
	{
		UnlockAchievement(achievement.Id);
	}
	
	public static void IncrementAchievement(string achievementId)
	{
		if (IsAuthenticated)
		{
			// Adds exactly one step to an incremental achievement.
			PGPlatform.IncrementAchievement(achievementId, 1, (bool success) => {
                if (OnIncreaseAchievement != null) {
                    OnIncreaseAchievement(success, achievementId);
                }
            });
		}else{
            if (OnIncreaseAchievement != null)
            {
                OnIncreaseAchievement(false, achievementId);
            }
        }
	}
	
	public static void IncrementAchievement(GAchievement achievement)
	{
		IncrementAchievement(achievement.Id);
	}

	public static void ReportScore(string leaderboardId, long score)
	{
		if (IsAuthenticated)
		{
			// The score comes before the leaderboard id in this call.
			PGPlatform.ReportScore(score, leaderboardId, (bool success) => {
                if (OnReportScore != null) {
                    OnReportScore(success, leaderboardId);
                }
            });
		}
        else
        {
            if (OnReportScore != null)
            {
                OnReportScore(false, leaderboardId);
            }
        }
	}
	
	public static void ReportScore(GLeaderboard leaderboard, long score)
	{
		ReportScore(leaderboard.Id, score);
	}

	public static void ShowLeaderboard(string id = null)
	{
		if (IsAuthenticated)
		{
			// A null or empty id opens the list of all leaderboards instead of a single board.
			if(string.IsNullOrEmpty(id))
			{
				PGPlatform.ShowLeaderboardUI();	
			}else{
				PGPlatform.ShowLeaderboardUI(id);	
			}
			
		}
	}
}
