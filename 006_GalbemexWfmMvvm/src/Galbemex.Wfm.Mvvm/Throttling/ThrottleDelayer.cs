/*
 * StartDelay is ignored while a delay runs, so the event fires one delay after the first request
 * rather than the last.
 */
using System.Diagnostics.CodeAnalysis;

namespace Galbemex.Wfm.Mvvm.Throttling
{
	[ExcludeFromCodeCoverage]
	public class ThrottleDelayer : DelayerBase
	{
		private bool _IsRunning = false;

		public ThrottleDelayer(int milliseconds)
			: base(milliseconds)
		{
		}

		public override void StartDelay()
		{
			if (_IsRunning)
				return;

			_IsRunning = true;
			base.StartDelay();
		}

		public override void StopDelay()
		{
			// Firing calls this override, which clears the flag so the next StartDelay begins a
			// new delay.
			_IsRunning = false;
			base.StopDelay();
		}
	}
}
