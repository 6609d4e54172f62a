/*
 * Shows one of two sprite objects, depending on whether the chosen audio channel (SFX, music or
 * both) is muted. Toggle calls that channel's mute, saves the sound state and redraws.
 */
using UnityEngine;

public class AudioToggleButton : MonoBehaviour
{
	public enum SoundButtonType {
		SFX,
		Music,
		Both,
	}

	public SoundButtonType AudioType;

	public GameObject OnSprite;
	
	public GameObject OffSprite;
	
	private bool _isMuted;

	void Start()
	{
		_isMuted = IsMuted();
		Refresh();
	}

	void Update()
	{
	   	// Polling each frame means mute changes made elsewhere also update these sprites. Refresh
	   	// runs only when the state has changed.
	   	var curMute = IsMuted();
		if(curMute != _isMuted) {
			_isMuted = curMute;
			Refresh();
		}
	}

	void Refresh()
	{
		if(_isMuted){
			OnSprite.SetActive(false);
			OffSprite.SetActive(true);
		}else{
			OnSprite.SetActive(true);
			OffSprite.SetActive(false);
		}
	}
	
	public void Toggle()
	{
		if(AudioType == SoundButtonType.SFX){
			Pi.G.Audio.MuteSFX();	
		}else if(AudioType == SoundButtonType.Music){
			Pi.G.Audio.MuteMusic();
		}else{
			Pi.G.Audio.Mute();
		}
		// The state is read back from the audio system rather than assumed from the call.
		_isMuted = IsMuted();
		
		SoundState.Save();
		Refresh();
	}
	
	bool IsMuted()
	{
		if(AudioType == SoundButtonType.SFX){
			return Pi.G.Audio.IsSFXMuted;
		}else if(AudioType == SoundButtonType.Music){
			return Pi.G.Audio.IsMusicMuted;
		}else{
			return Pi.G.Audio.IsMuted;
		}
	}
}
