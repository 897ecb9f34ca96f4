/*
 * Synchronous factory that creates IPingService instances and takes no parameters.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.Ping.Factory;

public interface IPingServiceFactory
{
    IPingService Create();
}
