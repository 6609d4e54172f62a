/*
 * Base for popup activities: keeps the level that was current when the popup was shown, and slides
 * its window along x after a delay, to 0 to come in or to 1440 to leave, then calls the optional
 * callback.
 */
using System;
using System.Collections;
using Pikachu;
using UnityEngine;

public class PopUpActivityBase : Pi.PiActivity
{
	public GameObject MainObject;

	protected Level currentLevel;

	public override void OnStart()
	{
		base.OnStart();
		currentLevel = Variables.CurrentLevel;
	}

	protected IEnumerator FadeIn(float delay, float duration)
	{
		return Slide(delay, duration, Vector3.zero, null);
	}

	protected IEnumerator FadeOut(float delay, float duration, Action callback)
	{
		return Slide(delay, duration, 1440f * Vector3.right, callback);
	}

	IEnumerator Slide(float delay, float duration, Vector3 to, Action callback)
	{
		float start = Time.time + delay;
		while(Time.time < start){
			yield return null;
		}
		// Read after the delay: GameOverActivity moves it meanwhile.
		Vector3 from = MainObject.transform.localPosition;
		float t = 0f;
		while(t < 1f){
			MainObject.transform.localPosition = from * (1f - t) + to * t;
			yield return null;
			// t counts from the end of the delay, so with duration 0.5 the window is halfway 0.25
			// s later; the assignment after the loop lands exactly on the target.
			t = (Time.time - start) / duration;
		}
		MainObject.transform.localPosition = to;
		if(callback != null){
			callback();
		}
	}
}
