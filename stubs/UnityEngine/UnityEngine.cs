// Stand-in for the Unity engine: only what this project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public class GameObject
	{
		internal static readonly List<GameObject> All = new List<GameObject>();
		internal readonly List<Component> Components = new List<Component>();
		public string name;
		public Transform transform;
		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			All.Add(this);
			transform = AddComponent<Transform>();
		}

		public void SetActive(bool value)
		{
			// Only sets the flag: unlike Unity, no OnEnable or OnDisable is called.
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			Components.Add(component);
			// Awake runs here even on an inactive object, while Unity waits until the object is
			// activated.
			Frames.Call(component, "Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)Components.Find(component => component is T);
		}

		public void SendMessage(string method)
		{
			bool received = false;
			foreach(Component component in Components.ToArray()){
				received |= Frames.Call(component, method);
			}
			if(!received){
				Debug.Log("SendMessage " + method + " has no receiver!");
			}
		}

		public static GameObject Find(string name)
		{
			// Finds inactive objects too, while Unity's GameObject.Find returns only active ones.
			return All.Find(go => go.name == name);
		}
	}

	public class Component
	{
		public GameObject gameObject;

		public void SendMessage(string method)
		{
			gameObject.SendMessage(method);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Collider : Behaviour
	{
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
	}

	public class Coroutine
	{
		internal MonoBehaviour Owner;
		internal IEnumerator Routine;
		internal Coroutine WaitFor;
		internal bool Done;

		internal void Step()
		{
			if(WaitFor == null || WaitFor.Done){
				Done = !Routine.MoveNext();
				WaitFor = Routine.Current as Coroutine;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool Started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine();
			coroutine.Owner = this;
			coroutine.Routine = routine;
			Frames.Coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void Invoke(string method, float time)
		{
			StartCoroutine(CallAt(method, Time.time + time));
		}

		IEnumerator CallAt(string method, float due)
		{
			while(Time.time < due){
				yield return null;
			}
			Frames.Call(this, method);
		}
	}

	// Stand-in only: the frame loop that the host runs game time with.
	public static class Frames
	{
		public const float Step = 0.02f;
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();

		public static void Run(float seconds)
		{
			for(int frame = Mathf.FloorToInt(seconds / Step + 0.5f); frame > 0; frame--){
				Time.deltaTime = Step;
				Time.time += Step;
				foreach(GameObject go in GameObject.All.ToArray()){
					foreach(Component component in go.Components.ToArray()){
						MonoBehaviour behaviour = component as MonoBehaviour;
						if(behaviour != null && behaviour.enabled && go.activeSelf && GameObject.All.Contains(go)){
							if(!behaviour.Started){
								behaviour.Started = true;
								Call(behaviour, "Start");
							}
							Call(behaviour, "Update");
						}
					}
				}
				Coroutines.RemoveAll(coroutine => coroutine.Done || !GameObject.All.Contains(coroutine.Owner.gameObject));
				foreach(Coroutine coroutine in Coroutines.ToArray()){
					if(GameObject.All.Contains(coroutine.Owner.gameObject)){
						coroutine.Step();
					}
				}
			}
		}

		internal static bool Call(object target, string method)
		{
			MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(info != null){
				info.Invoke(target, null);
			}
			return info != null;
		}
	}

	// Only x: the project's code reads no other axis.
	public struct Vector3
	{
		public static readonly Vector3 zero = new Vector3(0f);
		public static readonly Vector3 one = new Vector3(1f);
		public static readonly Vector3 right = new Vector3(1f);
		public float x;

		public Vector3(float x)
		{
			this.x = x;
		}

		public static Vector3 operator *(Vector3 v, float f)
		{
			return new Vector3(v.x * f);
		}

		public static Vector3 operator *(float f, Vector3 v)
		{
			return v * f;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x);
		}
	}

	public static class Mathf
	{
		public static int FloorToInt(float f)
		{
			return (int)Math.Floor(f);
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public enum KeyCode
	{
		Escape,
	}

	public static class Input
	{
		static float _downAt = -1f;

		// Stand-in only: the host presses the back key, down for the next frame.
		public static void PressBack()
		{
			_downAt = Time.time + Frames.Step;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return key == KeyCode.Escape && Time.time == _downAt;
		}
	}

	public static class Application
	{
		public static string loadedLevelName;
		// Stand-in only: LoadLevel calls the host's builder; Quit sets HasQuit.
		public static Action<string> SceneBuilder;
		public static bool HasQuit;

		public static void LoadLevel(string name)
		{
			Debug.Log("scene: load " + name);
			GameObject.All.Clear();
			loadedLevelName = name;
			SceneBuilder(name);
		}

		public static void Quit()
		{
			Debug.Log("application: quit");
			HasQuit = true;
		}
	}

	// Kept in a JSON file in the working folder, read at first use and written on each change.
	public static class PlayerPrefs
	{
		const string FileName = "playerprefs.json";
		static readonly Dictionary<string, string> _values = File.Exists(FileName) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FileName)) : new Dictionary<string, string>();

		static void Write()
		{
			File.WriteAllText(FileName, JsonSerializer.Serialize(_values));
		}

		public static bool HasKey(string key)
		{
			return _values.ContainsKey(key);
		}

		public static string GetString(string key)
		{
			// A missing key throws KeyNotFoundException here, where Unity's GetString returns an
			// empty string.
			return _values[key];
		}

		public static int GetInt(string key)
		{
			return HasKey(key) ? int.Parse(GetString(key)) : 0;
		}

		public static void SetString(string key, string value)
		{
			_values[key] = value;
			Write();
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static void DeleteKey(string key)
		{
			_values.Remove(key);
			Write();
		}

		public static void DeleteAll()
		{
			_values.Clear();
			Write();
		}
	}

	// A blank placeholder, named after its path.
	public class AudioClip
	{
		public string name;
	}

	public static class Resources
	{
		/// <summary>
		/// Never null: any path gives a new clip, while Unity returns null when no asset is found
		/// at the path.
		/// </summary>
		public static T Load<T>(string path) where T : AudioClip, new()
		{
			T clip = new T();
			clip.name = path;
			return clip;
		}
	}

	// The audio device is a stand-in that logs what it plays or stops.
	public class AudioSource : Behaviour
	{
		public float volume = 1f;

		public void PlayOneShot(AudioClip clip)
		{
			Debug.Log("audio: play " + clip.name);
		}

		public void Stop()
		{
			Debug.Log("audio: stop");
		}
	}

	public static class Social
	{
		public static ISocialPlatform Active = new OfflinePlatform();

		public static ILocalUser localUser
		{
			get
			{
				return Active.localUser;
			}
		}

		// The platform before another is made active: its sign-in answers false.
		class OfflinePlatform : ISocialPlatform, ILocalUser
		{
			public ILocalUser localUser
			{
				get
				{
					return this;
				}
			}

			public bool authenticated { get; private set; }

			public void Authenticate(Action<bool> callback)
			{
				callback(false);
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
	}

	public interface ILocalUser
	{
		bool authenticated { get; }

		void Authenticate(Action<bool> callback);
	}
}
