/*
 * Supplies the server base URL, app version, routing id and client id as read-only strings.
 */
namespace Galbemex.Wfm.LanreRix.Data.Common.Interfaces;

public interface IDataServiceConfiguration
{
    string BaseUrl { get; }
    string AppVersion { get; }
    string RoutingId { get; }
    string ClientId { get; }
}
