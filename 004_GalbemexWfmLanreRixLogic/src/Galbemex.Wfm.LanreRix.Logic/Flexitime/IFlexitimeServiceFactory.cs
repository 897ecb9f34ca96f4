/*
 * Contract for picking a flexitime service; Create may return null when no service applies.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Flexitime
{
	public interface IFlexitimeServiceFactory
	{
		Task<IFlexitimeService?> Create(CancellationToken cancellationToken);
	}
}
