/*
 * Sets the current level, either from the saved round or as the round after the one given, keeping
 * its mode, score, time limit and shuffles; LoadNextLevel must come before Send unless LoadSaved
 * is set.
 */
using Pikachu;

public class LevelLoadDescriptor
{
	public bool LoadSaved;
	private Level _previous;

	public void LoadNextLevel(Level level)
	{
		_previous = level;
	}

	public void Send()
	{
		if(LoadSaved){
			Variables.CurrentLevel = Level.LoadSavedData();
		}else{
			Variables.CurrentLevel = new Level(_previous.LevelRound + 1, _previous.DifficultyMode, _previous.Score, _previous.TimeLimit, _previous.ShuffleRemain);
		}
	}
}
