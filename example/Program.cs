// The start: does the engine's part, building the scenes, running frames and passing typed lines on.
using System;
using System.Collections.Generic;
using Pikachu;
using UnityEngine;

public class Program
{
	/// <summary>
	/// Builds the menu, prints one report, then handles each typed line until input ends or the
	/// game has quit.
	/// </summary>
	public static void Main()
	{
		Start();
		Show();
		string line;
		// HasQuit is tested before ReadLine, so once back has quit, the loop ends without waiting
		// for another line.
		while(!Application.HasQuit && (line = Console.ReadLine()) != null){
			Handle(line);
		}
	}

	/// <summary>
	/// The builder must be set before LoadLevel, because the stub's LoadLevel calls it at once;
	/// tests call this again to rebuild the menu from scratch.
	/// </summary>
	public static void Start()
	{
		Application.SceneBuilder = Build;
		Application.LoadLevel("Menu");
	}

	/// <summary>
	/// Tries the forms in order: back, a new game, a forced win or loss, then "object method".
	/// Anything else throws and is printed as an error, and no report follows.
	/// </summary>
	public static void Handle(string line)
	{
		string[] words = line.Split(' ');
		GameObject target = GameObject.Find(words[0]);
		try{
			if(line == "back"){
				Input.PressBack();
			}else if(line == "new Normal" || line == "new Hard"){
				if(words[1] == "Hard"){
					PikachuTool.SetHardMode();
				}else{
					PikachuTool.SetNormalMode();
				}
				Application.LoadLevel("Play");
			}else if(words[0] == "win" || words[0] == "lose"){
				// For "win 500 37.8", Score becomes 500 and TimeRemain 37.8 before the popup is
				// pushed, so its OnStart sees them; a missing number throws
				// IndexOutOfRangeException and a bad one FormatException, and both are caught
				// below.
				Variables.CurrentLevel.Score = int.Parse(words[1]);
				Variables.CurrentLevel.TimeRemain = float.Parse(words[2]);
				Pi.G.App.PushActivity(GameObject.Find(words[0] == "win" ? "LevelComplete" : "GameOver").GetComponent<Pi.PiActivity>());
			}else if(words.Length == 2 && target != null && target.activeSelf){
				target.SendMessage(words[1]);
			}else{
				throw new ArgumentException("can't follow: " + line);
			}
			Show();
		}catch(Exception e){
			// GetBaseException unwraps the TargetInvocationException that reflection adds when the
			// called method throws.
			Console.WriteLine("error: " + e.GetBaseException().Message);
		}
	}

	static void Show()
	{
		// Three seconds is 150 frames of 0.02 s, enough for the fades and slides to finish before
		// the report is printed.
		Frames.Run(3f);
		Pi.PiActivity activity = Pi.G.App.Current;
		string report = Application.loadedLevelName + " | " + activity.gameObject.name;
		if(activity.LastAttached != null){
			report += "/" + activity.LastAttached.gameObject.name;
		}
		foreach(KeyValuePair<string, object> pair in Pi.G.Vars){
			report += " " + pair.Key + "=" + pair.Value;
		}
		report += " | \"" + MessageDisplay.Instance.Label.text + "\"";
		foreach(string name in new string[] { "ResumeButton", "SFXOn", "MusicOn", "SoundOn" }){
			if(GameObject.Find(name) != null){
				report += " " + name + "=" + GameObject.Find(name).activeSelf;
			}
		}
		if(activity is PopUpActivityBase){
			report += " | x=" + ((PopUpActivityBase)activity).MainObject.transform.localPosition.x;
		}
		Console.WriteLine(report);
	}

	/// <summary>
	/// LoadLevel has cleared every object before this runs, so each scene gets a fresh Message and
	/// SoundManager, whose Awake resets their static instances.
	/// </summary>
	static void Build(string scene)
	{
		GameObject message = new GameObject("Message");
		message.AddComponent<MessageDisplay>().Label = message.AddComponent<UILabel>();
		new GameObject("SoundManager").AddComponent<SoundManager>();
		if(scene == "Play"){
			// Popups start inactive and stay off the stack until Handle's win or lose pushes one.
			Popup<GameOverActivity>("GameOver");
			Popup<LevelCompleteActivity>("LevelComplete");
			// Stands for the board, which this code does not hold.
			Pi.G.App.PushActivity(new GameObject("Play").AddComponent<Pi.PiActivity>());
			return;
		}
		MenuActivity menu = new GameObject("Menu").AddComponent<MenuActivity>();
		// MainMenu is added to the list first, so the menu's OnStart attaches it.
		MainMenuFragment main = Fragment<MainMenuFragment>("MainMenu", menu);
		main.ResumeButton = new GameObject("ResumeButton");
		main.ResumeButtonDisabled = new GameObject("ResumeButtonDisabled");
		Fragment<MenuFragmentBase>("DifficultyMenu", menu);
		string[] toggles = { "SFX", "Music", "Sound" };
		for(int i = 0; i < toggles.Length; i++){
			AudioToggleButton toggle = new GameObject(toggles[i]).AddComponent<AudioToggleButton>();
			// The index sets the type: SFX gets value 0, Music 1 and Sound 2.
			toggle.AudioType = (AudioToggleButton.SoundButtonType)i;
			toggle.OnSprite = new GameObject(toggles[i] + "On");
			toggle.OffSprite = new GameObject(toggles[i] + "Off");
		}
		// Pushed only after every object exists, because PushActivity runs OnStart at once.
		Pi.G.App.PushActivity(menu);
	}

	/// <summary>
	/// Fragments start inactive, so only the one that a transaction attaches is shown; each gets
	/// two buttons with colliders and a UIWidget to fade, and joins the menu's list in call order.
	/// </summary>
	static T Fragment<T>(string name, MenuActivity menu) where T : MenuFragmentBase, new()
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		T fragment = go.AddComponent<T>();
		fragment.AlphaAdjustWidget = go.AddComponent<UIWidget>();
		fragment.Buttons = new List<GameObject> { new GameObject(name + "Button1"), new GameObject(name + "Button2") };
		fragment.Buttons.ForEach(button => button.AddComponent<Collider>());
		menu.Fragments.Add(fragment);
		return fragment;
	}

	static void Popup<T>(string name) where T : PopUpActivityBase, new()
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.AddComponent<T>().MainObject = new GameObject(name + "Window");
	}
}
