/*
 * Shows a text on a label and animates its alpha each frame: fade in, hold, then fade out.
 * Instance points to the last display that woke, so static callers reach the one in the current
 * scene.
 */
using System;
using System.Collections;
using UnityEngine;

public class MessageDisplay : MonoBehaviour
{
	public static MessageDisplay Instance;

	public UILabel Label;

	void Awake()
	{
		Instance = this;
	}

	public void ShowMessage(string text, float fadeIn, float stay, float fadeOut)
	{
		Label.text = text;
		StartCoroutine(Show(fadeIn, stay, fadeOut));
	}

	IEnumerator Show(float fadeIn, float stay, float fadeOut)
	{
		float start = Time.time;
		// With 0.5, 1 and 0.5, end is 2: t 0.25 gives alpha 0.5, t 1 gives 1, and t 1.75 gives
		// 0.5.
		float end = fadeIn + stay + fadeOut;
		for(float t = 0f; t < end; t = Time.time - start){
			// Rises over fadeIn, holds at 1 for stay, then falls over fadeOut.
			Label.alpha = Math.Min(1f, Math.Min(t / fadeIn, (end - t) / fadeOut));
			yield return null;
		}
		Label.alpha = 0f;
	}
}
