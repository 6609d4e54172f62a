/*
 * Holds one round's state and stores it as JSON in player prefs under a single key. IncludeFields
 * is needed because the state is held in public fields, which the serializer skips by default.
 * Loading gives null when nothing is saved, so callers must check the result before using it.
 */
using System.Text.Json;
using UnityEngine;

namespace Pikachu
{
	public enum DifficultyMode
	{
		Normal,
		Hard,
	}

	public class Level
	{
		public const float RoundTime = 300f;
		public const int StartShuffles = 3;
		const string SaveKey = "SavedLevel";
		static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true };

		public int LevelRound;
		public DifficultyMode DifficultyMode;
		public int Score;
		public float TimeRemain;
		public float TimeLimit;
		public int ShuffleRemain;
		public int HintUsed;
		public int ShuffleUsed;

		public Level(int levelRound, DifficultyMode difficultyMode, int score, float timeLimit, int shuffleRemain)
		{
			LevelRound = levelRound;
			DifficultyMode = difficultyMode;
			Score = score;
			TimeLimit = timeLimit;
			// TimeRemain starts at the full limit, while HintUsed and ShuffleUsed start at 0.
			TimeRemain = timeLimit;
			ShuffleRemain = shuffleRemain;
		}

		public void Save()
		{
			PlayerPrefs.SetString(SaveKey, JsonSerializer.Serialize(this, Json));
		}

		public static void DeleteSavedData()
		{
			PlayerPrefs.DeleteKey(SaveKey);
		}

		// Null when no round is saved.
		public static Level LoadSavedData()
		{
			if(!PlayerPrefs.HasKey(SaveKey)){
				return null;
			}
			return JsonSerializer.Deserialize<Level>(PlayerPrefs.GetString(SaveKey), Json);
		}
	}
}
