/*
 * An empty interface that tags the Demo variant of the shared flexitime contract.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Flexitime.Demo
{
	public interface IFlexitimeService : Flexitime.IFlexitimeService
	{
	}
}
