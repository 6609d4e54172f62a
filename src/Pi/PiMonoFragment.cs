/*
 * Base fragment: attaching does nothing by default, and back undoes the activity's latest
 * transaction.
 */
using UnityEngine;

namespace Pi
{
	public class PiMonoFragment : MonoBehaviour
	{
		public PiActivity Activity;

		public virtual void OnAttach()
		{
		}

		public virtual void OnBackButton()
		{
			Activity.PopBackStack();
		}
	}
}
