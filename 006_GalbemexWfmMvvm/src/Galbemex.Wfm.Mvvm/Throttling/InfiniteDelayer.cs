/*
 * A delayer that never fires: starting and stopping do nothing, and handlers added to DelayedEvent
 * are discarded.
 */
using System;

namespace Galbemex.Wfm.Mvvm.Throttling
{
	internal class InfiniteDelayer : IDelayer
	{
		#region IDelayer Members

		public void StartDelay()
		{
		}

		public void StopDelay()
		{
		}

		public event EventHandler DelayedEvent
		{
			add { }
			remove { }
		}

		#endregion
	}
}
