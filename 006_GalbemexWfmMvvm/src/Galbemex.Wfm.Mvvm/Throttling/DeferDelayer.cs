/*
 * Uses the base behaviour, where every StartDelay restarts the full delay.
 */
using System.Diagnostics.CodeAnalysis;

namespace Galbemex.Wfm.Mvvm.Throttling
{
	[ExcludeFromCodeCoverage]
	public class DeferDelayer : DelayerBase
	{
		public DeferDelayer(int milliseconds) : base(milliseconds)
		{
		}
	}
}
