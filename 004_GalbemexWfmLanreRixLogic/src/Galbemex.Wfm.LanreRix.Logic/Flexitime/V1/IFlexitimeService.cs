/*
 * An empty interface that tags the V1 variant of the shared flexitime contract.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Flexitime.V1
{
	public interface IFlexitimeService : Flexitime.IFlexitimeService
	{
	}
}
