/*
 * Base for menu screens. Buttons and a widget's alpha fade in on attach and fade out on demand,
 * with button colliders disabled during each fade. To load the play scene, it listens for the
 * loading event and holds the progress lock until the fade-out ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuFragmentBase : Pi.PiMonoFragment 
{
	
	public UIWidget AlphaAdjustWidget;
	public List<GameObject> Buttons;
	
	public float FadeTime = 0.2f;

	public override void OnAttach()
	{	
		base.OnAttach();

		StartCoroutine(FadeIn());
	}
	
	protected void RequestPlaySceneLoad() 
	{
		Pi.G.AddEventHandler("PlaySceneLoading", HandlePlaySceneLoad);
		Activity.SendMessage("LoadPlayScene");
	}
	
	void HandlePlaySceneLoad(Pi.PiEvent e)
	{
		Pi.PiProgress pg = e.Args as Pi.PiProgress;
		pg.Lock(this);
		StartCoroutine(FadeOutThenUnlock(pg));
		// Removing the handler after its first event keeps a later load from locking the progress
		// again.
		Pi.G.RemoveEventHandler("PlaySceneLoading", HandlePlaySceneLoad);
	}
	
	IEnumerator FadeOutThenUnlock(Pi.PiProgress progress)
	{
		yield return StartCoroutine(FadeOut());
		progress.Unlock(this);
	}
	
	protected IEnumerator FadeOut()
	{
		PreventClick();
		
		var start = Time.time;
		
		var t = 0.0f;
				
		while(t < 1f){
			foreach(GameObject go in Buttons){
				// t goes from 0 to 1 over FadeTime. With FadeTime 0.2 and 0.1 s elapsed, t is 0.5,
				// scale 0.75 and alpha 0.5. Colliders stay disabled afterwards.
				go.transform.localScale = Vector3.one * (1f - (t/2f));
				AlphaAdjustWidget.alpha = 1f - t;
			}
			
			t = (Time.time - start)/FadeTime;
			yield return null;
		}	
	}
	
	void PreventClick()
	{
		foreach(GameObject go in Buttons){
			var col = go.GetComponent<Collider>();
			if(col != null) col.enabled = false;
		}
	}
	
	void AllowClick()
	{
		foreach(GameObject go in Buttons){
			var col = go.GetComponent<Collider>();
			if(col != null) col.enabled = true;
		}
	}
	
	protected IEnumerator FadeIn()
	{
		PreventClick();
		
		var start = Time.time;
		
		var t = 0.0f;
				
		while(t < 1f) {
			foreach(GameObject go in Buttons){
				go.transform.localScale = Vector3.one * (0.5f + (t/2f));
			}	
			AlphaAdjustWidget.alpha = t;
			
			t = (Time.time - start)/FadeTime;
			yield return null;
		}
		
		// Values are snapped to their end state because the last t applied in the loop is below 1.
		foreach(GameObject go in Buttons){
				go.transform.localScale = Vector3.one;
			}	
		AlphaAdjustWidget.alpha = 1f;	
		AllowClick();
	}
}
