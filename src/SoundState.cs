/*
 * Stores the two mute flags in player prefs as 1 or 0 and reads them back; unset keys read as
 * unmuted.
 */
using UnityEngine;

public static class SoundState
{
	public static void Save()
	{
		PlayerPrefs.SetInt("SFXMuted", Pi.G.Audio.IsSFXMuted ? 1 : 0);
		PlayerPrefs.SetInt("MusicMuted", Pi.G.Audio.IsMusicMuted ? 1 : 0);
	}

	public static void Load()
	{
		Pi.G.Audio.IsSFXMuted = PlayerPrefs.GetInt("SFXMuted") == 1;
		Pi.G.Audio.IsMusicMuted = PlayerPrefs.GetInt("MusicMuted") == 1;
	}
}
