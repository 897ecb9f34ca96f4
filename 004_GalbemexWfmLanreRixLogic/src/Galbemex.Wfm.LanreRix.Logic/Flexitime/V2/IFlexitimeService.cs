/*
 * An empty interface that tags the V2 variant of the shared flexitime contract.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Flexitime.V2
{
	public interface IFlexitimeService : Flexitime.IFlexitimeService
	{
	}
}
