/*
 * Read-only connectivity view: internet availability and whether the service is unreachable.
 */
namespace Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Connection;

public interface IConnectionService
{
    bool HasInternetConnection { get; }
    bool IsServiceUnreachable { get; }
}
