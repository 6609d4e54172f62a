/*
 * Plays effects and fades out music through two audio sources made on Awake, reached by static
 * calls through the instance that woke last. Effects are skipped while G.Audio has them muted.
 * StopMusic lowers the volume linearly over the cross duration, so 2 s halves it at 1 s, then
 * stops the music; a duration of 0 stops it at once.
 */
using System.Collections;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	private static SoundManager _instance;
	private static float _crossDuration;

	private AudioSource _sfx;
	private AudioSource _music;

	void Awake()
	{
		_instance = this;
		_sfx = gameObject.AddComponent<AudioSource>();
		_music = gameObject.AddComponent<AudioSource>();
	}

	public static void PlaySFX(string name)
	{
		if(!Pi.G.Audio.IsSFXMuted){
			_instance._sfx.PlayOneShot(Resources.Load<AudioClip>(name));
		}
	}

	public static void SetCrossDuration(float seconds)
	{
		_crossDuration = seconds;
	}

	public static void StopMusic()
	{
		_instance.StartCoroutine(_instance.FadeOutMusic());
	}

	IEnumerator FadeOutMusic()
	{
		float start = Time.time;
		float volume = _music.volume;
		while(Time.time - start < _crossDuration){
			_music.volume = volume * (1f - (Time.time - start) / _crossDuration);
			yield return null;
		}
		_music.Stop();
	}
}
