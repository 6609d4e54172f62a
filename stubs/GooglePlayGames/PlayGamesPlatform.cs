// Stand-in for Google Play Games: a local sign-in that keeps scores and achievements in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		static readonly PlayGamesPlatform _instance = new PlayGamesPlatform();
		public static bool DebugLogEnabled;
		readonly Dictionary<string, double> _scores = new Dictionary<string, double>();
		readonly Dictionary<string, double> _achievements = new Dictionary<string, double>();

		public bool authenticated { get; private set; }

		public ILocalUser localUser
		{
			get
			{
				return this;
			}
		}

		public static void Activate()
		{
			Social.Active = _instance;
		}

		/// <summary>
		/// Sign-in always succeeds here and calls back at once, unlike Google Play Games, which
		/// contacts the service and can fail.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback(true);
		}

		public void SignOut()
		{
			authenticated = false;
		}

		public void ReportScore(long score, string boardId, Action<bool> callback)
		{
			Record(_scores, boardId, score, 0, callback);
		}

		public void ReportProgress(string achievementId, double progress, Action<bool> callback)
		{
			Record(_achievements, achievementId, progress, 0, callback);
		}

		public void IncrementAchievement(string achievementId, int steps, Action<bool> callback)
		{
			Record(_achievements, achievementId, 0, steps, callback);
		}

		void Record(Dictionary<string, double> records, string id, double value, int steps, Action<bool> callback)
		{
			if(authenticated){
				double old;
				records.TryGetValue(id, out old);
				records[id] = Math.Max(old, value) + steps;
			}
			callback(authenticated);
		}

		public void ShowLeaderboardUI(string boardId = null)
		{
			Show("leaderboard", _scores, boardId);
		}

		public void ShowAchievementsUI()
		{
			Show("achievements", _achievements, null);
		}

		/// <summary>
		/// Logs the records instead of opening the Play Games screens.
		/// </summary>
		void Show(string title, Dictionary<string, double> records, string onlyId)
		{
			string text = "play games: shows " + title;
			foreach(KeyValuePair<string, double> record in records){
				if(onlyId == null || record.Key == onlyId){
					text += " " + record.Key + "=" + record.Value;
				}
			}
			Debug.Log(text);
		}
	}
}
