/*
 * An activity owns a list of fragments and changes which ones are shown through transactions. A
 * transaction collects fragments to remove and to add; Commit hides the removed ones, then
 * activates and attaches the added ones, and can push itself onto the activity's back stack.
 * PopBackStack undoes the newest pushed transaction by running it in reverse. On start, the first
 * listed fragment is attached with no back stack entry.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Pi
{
	public class PiActivity : MonoBehaviour
	{
		public List<PiMonoFragment> Fragments = new List<PiMonoFragment>();

		public PiMonoFragment LastAttached;

		readonly Stack<FragmentTransaction> _backStack = new Stack<FragmentTransaction>();

		public virtual void OnStart()
		{
			if(Fragments.Count > 0){
				FragmentTransaction transaction = StartTransaction();
				transaction.Add(Fragments[0]);
				transaction.Commit();
			}
		}

		public PiMonoFragment GetFragment(string name)
		{
			return Fragments.Find(fragment => fragment.gameObject.name == name);
		}

		public FragmentTransaction StartTransaction()
		{
			return new FragmentTransaction(this);
		}

		public void PopBackStack()
		{
			if(_backStack.Count > 0){
				// A commit that removed A and added B is undone by hiding B and attaching A again.
				_backStack.Pop().Undo();
			}
		}

		protected void Update()
		{
			// Escape reaches only the current activity's last attached fragment, so activities
			// covered by another ignore back.
			if(G.App.Current == this && LastAttached != null && Input.GetKeyDown(KeyCode.Escape)){
				LastAttached.OnBackButton();
			}
		}

		public class FragmentTransaction
		{
			readonly PiActivity _activity;
			readonly List<PiMonoFragment> _removed = new List<PiMonoFragment>();
			readonly List<PiMonoFragment> _added = new List<PiMonoFragment>();
			bool _toBackStack;

			public FragmentTransaction(PiActivity activity)
			{
				_activity = activity;
			}

			public void Remove(PiMonoFragment fragment)
			{
				_removed.Add(fragment);
			}

			public void Add(PiMonoFragment fragment)
			{
				_added.Add(fragment);
			}

			public void AddToBackStack()
			{
				_toBackStack = true;
			}

			public void Commit()
			{
				Apply(_removed, _added);
				if(_toBackStack){
					_activity._backStack.Push(this);
				}
			}

			internal void Undo()
			{
				Apply(_added, _removed);
			}

			void Apply(List<PiMonoFragment> detached, List<PiMonoFragment> attached)
			{
				foreach(PiMonoFragment fragment in detached){
					fragment.gameObject.SetActive(false);
				}
				foreach(PiMonoFragment fragment in attached){
					fragment.Activity = _activity;
					fragment.gameObject.SetActive(true);
					_activity.LastAttached = fragment;
					fragment.OnAttach();
				}
			}
		}
	}
}
