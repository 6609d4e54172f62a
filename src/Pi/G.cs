/*
 * Static hub that outlives scene loads: one audio mute state, one activity stack, a string-keyed
 * variable table and handlers kept by event name. Code raises an event by name, and every handler
 * added under that name runs with the args wrapped in a PiEvent. Exec sends a method name to the
 * object of the activity on top of the stack. Nothing here is reset by a level load, so these
 * values last as long as the process does.
 */
using System;
using System.Collections.Generic;

namespace Pi
{
	public static class G
	{
		public static readonly PiAudio Audio = new PiAudio();
		public static readonly PiApp App = new PiApp();
		public static readonly Dictionary<string, object> Vars = new Dictionary<string, object>();
		static readonly Dictionary<string, Action<PiEvent>> _handlers = new Dictionary<string, Action<PiEvent>>();

		public static void SetVar(string name, object value)
		{
			Vars[name] = value;
		}

		public static void RaiseEvent(string name, object sender, object args)
		{
			PiEvent e = new PiEvent();
			e.Args = args;
			// The delegate calls the handlers that it held when raised, so a handler may remove itself.
			if(_handlers.ContainsKey(name) && _handlers[name] != null){
				_handlers[name](e);
			}
		}

		public static void AddEventHandler(string name, Action<PiEvent> handler)
		{
			// Delegates are combined, so a second handler under one name runs after the first, and
			// the same handler added twice runs twice.
			_handlers[name] = _handlers.ContainsKey(name) ? _handlers[name] + handler : handler;
		}

		public static void RemoveEventHandler(string name, Action<PiEvent> handler)
		{
			// Removing the last handler leaves null under the name, which RaiseEvent skips; a name
			// never added throws KeyNotFoundException from the indexer.
			_handlers[name] -= handler;
		}

		public static void Exec(string command)
		{
			App.Current.SendMessage(command);
		}
	}

	public class PiAudio
	{
		public bool IsSFXMuted;
		public bool IsMusicMuted;

		public bool IsMuted
		{
			get
			{
				// True only when both channels are muted.
				return IsSFXMuted && IsMusicMuted;
			}
		}

		public void MuteSFX()
		{
			// Each call flips the flag rather than setting it.
			IsSFXMuted = !IsSFXMuted;
		}

		public void MuteMusic()
		{
			IsMusicMuted = !IsMusicMuted;
		}

		public void Mute()
		{
			// If either channel still plays, both become muted; only when both are muted does this
			// unmute both.
			IsMusicMuted = IsSFXMuted = !IsMuted;
		}
	}

	// The activity stack: the top one is current.
	public class PiApp
	{
		readonly Stack<PiActivity> _activities = new Stack<PiActivity>();

		public PiActivity Current
		{
			get
			{
				// Peek throws InvalidOperationException while no activity has been pushed.
				return _activities.Peek();
			}
		}

		public void PushActivity(PiActivity activity)
		{
			// Activated and pushed before OnStart, so Current is already this activity while its
			// fragments attach.
			activity.gameObject.SetActive(true);
			_activities.Push(activity);
			activity.OnStart();
		}

		public void PopActivity()
		{
			// The activity below becomes current again, but its OnStart does not run again.
			_activities.Pop().gameObject.SetActive(false);
		}
	}

	public class PiEvent
	{
		public object Args;
	}

	public class PiProgress
	{
		/// <summary>
		/// A list, not a set: one owner that locks twice needs two unlocks to clear.
		/// </summary>
		readonly List<object> _owners = new List<object>();

		public bool IsLocked
		{
			get
			{
				return _owners.Count > 0;
			}
		}

		public void Lock(object owner)
		{
			_owners.Add(owner);
		}

		public void Unlock(object owner)
		{
			_owners.Remove(owner);
		}
	}
}
