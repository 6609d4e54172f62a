/*
 * Menu activity: reloads the mute flags before its first fragment attaches, quits on request, and
 * loads Play once every listener that locked the PlaySceneLoading progress has unlocked it.
 */
using System.Collections;
using UnityEngine;

public class MenuActivity : Pi.PiActivity
{
	public override void OnStart()
	{
		SoundState.Load();
		base.OnStart();
	}

	public void LoadPlayScene()
	{
		StartCoroutine(LoadWhenUnlocked(new Pi.PiProgress()));
	}

	IEnumerator LoadWhenUnlocked(Pi.PiProgress progress)
	{
		Pi.G.RaiseEvent("PlaySceneLoading", this, progress);
		while(progress.IsLocked){
			yield return null;
		}
		Application.LoadLevel("Play");
	}

	public void TriggerExit()
	{
		Application.Quit();
	}
}
