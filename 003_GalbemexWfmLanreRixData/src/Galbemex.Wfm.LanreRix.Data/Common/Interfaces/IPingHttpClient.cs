/*
 * Runs an asynchronous Ping against a base URL and reports the outcome as a bool.
 */
namespace Galbemex.Wfm.LanreRix.Data.Common.Interfaces;

public interface IPingHttpClient
{
    Task<bool> Ping(string baseUrl);
}
