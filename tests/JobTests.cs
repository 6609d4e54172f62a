/*
 * Drives the program as a player would, through Program.Handle lines and Frames.Run, and checks
 * scene objects, G.Vars, printed output and player prefs. Each test starts with empty prefs,
 * captured console output and a freshly built menu. Static state such as the activity stack, the
 * audio flags and the current level carries over between tests, which is one reason they run one
 * at a time.
 */
using System;
using System.IO;
using Pikachu;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	readonly StringWriter _output = new StringWriter();

	public JobTests()
	{
		PlayerPrefs.DeleteAll();
		Console.SetOut(_output);
		Program.Start();
	}

	static void Type(params string[] lines)
	{
		foreach(string line in lines){
			Program.Handle(line);
		}
	}

	static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	[Fact]
	public void MainMenuFadesInThenAllowsClicksAndOffersResumeOnlyForASavedRound()
	{
		// At 0.1 s the menu is still fading in and its buttons take no clicks; by 0.3 s they do.
		Frames.Run(0.1f);
		Assert.False(Find("MainMenuButton1").GetComponent<Collider>().enabled);
		Frames.Run(0.2f);
		Assert.True(Find("MainMenuButton1").GetComponent<Collider>().enabled);
		Assert.False(Find("ResumeButton").activeSelf);
		// Saving a round and rebuilding the menu must show the resume button.
		new Level(1, DifficultyMode.Normal, 0, 1f, 0).Save();
		Program.Start();
		Assert.True(Find("ResumeButton").activeSelf);
	}

	[Fact]
	public void PlaySwapsInTheDifficultyMenuAndBackFadesTheMainMenuIn()
	{
		Type("MainMenu HandlePlayClick");
		Assert.True(Find("DifficultyMenu").activeSelf);
		Type("back");
		Assert.False(Find("DifficultyMenu").activeSelf);
		// After Show's three seconds of frames, the main menu's alpha is expected to be back at 1.
		Assert.Equal(1f, Find("MainMenu").GetComponent<UIWidget>().alpha);
	}

	[Fact]
	public void BackOnTheMainMenuQuits()
	{
		// Back on the main menu is expected to quit; HasQuit is static, so it is reset for the
		// tests that follow.
		Type("back");
		Assert.True(Application.HasQuit);
		Application.HasQuit = false;
	}

	[Fact]
	public void TogglesFlipTheirChannelFollowEachOtherAndHoldAfterARestart()
	{
		Type("Sound Toggle", "Music Toggle");
		Assert.False(Find("SFXOn").activeSelf);
		Assert.True(Find("MusicOn").activeSelf);
		// The menu's OnStart reloads the flags from prefs, so the muted state saved before the
		// rebuild comes back and one SFX toggle turns effects on again.
		Pi.G.Audio.IsSFXMuted = false;
		Program.Start();
		Type("SFX Toggle");
		Assert.True(Find("SFXOn").activeSelf);
	}

	[Fact]
	public void GameOverKeepsTheScoresDropsTheSaveAndSaysWhy()
	{
		Type("new Hard");
		Variables.CurrentLevel.Save();
		// A loss with no time left is expected to play the game-over sound, drop the save and show
		// the time-out message.
		Type("lose 1200 0");
		Assert.Contains("play onet_gameover", _output.ToString());
		Assert.False(Variables.SavedGameAvailable);
		Assert.Equal("Time Out, You Lose!", MessageDisplay.Instance.Label.text);
		Type("new Hard");
		// With 20 s left, the message changes, and after 2 s the window is expected to be partway
		// through its slide.
		Variables.CurrentLevel.TimeRemain = 20f;
		Pi.G.App.PushActivity(Find("GameOver").GetComponent<Pi.PiActivity>());
		Frames.Run(2f);
		Assert.InRange(Find("GameOverWindow").transform.localPosition.x, 1f, 1439f);
		Assert.Equal("No More Move, You Lose!", MessageDisplay.Instance.Label.text);
		Assert.Equal("1200", Pi.G.Vars["HighScore"]);
	}

	[Fact]
	public void GameOverRestartsInTheSameModeOrExitsToTheMenu()
	{
		Type("new Hard", "lose 900 0", "GameOver HandleRestart");
		Assert.Equal(DifficultyMode.Hard, Variables.CurrentLevel.DifficultyMode);
		Assert.Equal(0, Variables.CurrentLevel.Score);
		Type("lose 900 0", "GameOver HandleExit");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void LevelCompleteAddsAShuffleAndTheBonusAndSavesTheRound()
	{
		// The saved round is expected to gain one shuffle and to score 637, which also becomes the
		// best score.
		Type("new Normal", "win 500 37.8");
		Level saved = Level.LoadSavedData();
		Assert.Equal(Level.StartShuffles + 1, saved.ShuffleRemain);
		Assert.Equal(637, saved.Score);
		Assert.Equal(637, BestScoreManager.GetBestScore());
		Assert.Equal("637", Pi.G.Vars["GrowScore"]);
		Assert.Equal(0f, Pi.G.Vars["TimeBarFilledAmount"]);
		Variables.CurrentLevel.ShuffleRemain = 9;
		// A second win with no time left is expected to keep the shuffles at 9.
		Type("win 0 0");
		Assert.Equal(9, Variables.CurrentLevel.ShuffleRemain);
	}

	[Fact]
	public void NextLevelFollowsTheRoundAndSlidesThePopupOut()
	{
		Type("new Hard", "win 500 37.8", "LevelComplete HandleNextLevelClick");
		Assert.Equal(2, Variables.CurrentLevel.LevelRound);
		Assert.Equal(637, Variables.CurrentLevel.Score);
		// The next round is expected to keep the score, restart the clock at the full 300 s and
		// slide the popup out to 1440.
		Assert.Equal(Level.RoundTime, Variables.CurrentLevel.TimeRemain);
		Assert.Equal(1440f, Find("LevelCompleteWindow").transform.localPosition.x);
		Assert.False(Find("LevelComplete").activeSelf);
	}

	[Fact]
	public void ResumeAfterARestartLoadsTheSavedRoundOnceTheMenuHasFaded()
	{
		Type("new Normal", "win 500 37.8");
		// Clearing the level means only the saved round can supply 637; the scene changes between
		// 0.1 s and 0.3 s, once the menu fade ends.
		Variables.CurrentLevel = null;
		Program.Start();
		Find("MainMenu").SendMessage("HandleResumeClick");
		Assert.Equal(637, Variables.CurrentLevel.Score);
		Frames.Run(0.1f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Frames.Run(0.2f);
		Assert.Equal("Play", Application.loadedLevelName);
	}

	[Fact]
	public void LeaderboardSignsInReportsTheBestScoreAndShowsIt()
	{
		// Signed out first, so the click must sign in before it reports the best score.
		GPlayService.SignOut();
		BestScoreManager.SaveBestScore(4321);
		Type("MainMenu HandleLeaderboardClick");
		Assert.Contains("STARSCORE=4321", _output.ToString());
	}

	[Fact]
	public void GPlayServiceRecordsAndShowsWhileSignedIn()
	{
		GPlayService.Authenticate();
		GPlayService.RevealAchievement(GAchievement.Easy);
		GPlayService.UnlockAchievement("HERO");
		GPlayService.IncrementAchievement(GAchievement.God);
		GPlayService.ReportScore("WEEK", 10);
		GPlayService.ShowAchievements();
		GPlayService.ShowLeaderboard("WEEK");
		Assert.Contains("EASY=0 HERO=100 ACHIEVEMENT_ID_GOD=1", _output.ToString());
		Assert.Contains("leaderboard WEEK=10\n", _output.ToString());
	}

	[Fact]
	public void GPlayServiceAnswersFalseAndRecordsNothingWhileSignedOut()
	{
		string answers = "";
		// All four callbacks share one lambda that records the success flag and the id.
		GPlayService.OnRevealAchievement = GPlayService.OnUnlockAchievement = GPlayService.OnIncreaseAchievement = GPlayService.OnReportScore = (success, id) => answers += success + id + " ";
		GPlayService.Authenticate();
		GPlayService.SignOut();
		GPlayService.RevealAchievement("OUT");
		GPlayService.UnlockAchievement("OUT");
		GPlayService.IncrementAchievement("OUT");
		GPlayService.ReportScore("OUT", 1);
		Assert.Equal("FalseOUT FalseOUT FalseOUT FalseOUT ", answers);
		GPlayService.Authenticate();
		GPlayService.ShowAchievements();
		GPlayService.ShowLeaderboard();
		// Nothing was recorded while signed out, so after signing in again neither list prints
		// OUT.
		Assert.DoesNotContain("OUT", _output.ToString());
	}
}
