/*
 * Routes each ping through the factory, asking it for an implementation on every call so the demo
 * or V1 choice follows the app state at that moment.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.Ping
{
    using System;
    using System.Threading.Tasks;
    using Galbemex.Wfm.LanreRix.Logic.Services.Ping.Factory;

    internal sealed class PingService : IPingService
    {
        private readonly IPingServiceFactory _Factory;

        public PingService(IPingServiceFactory factory)
        {
            _Factory = factory ?? throw new ArgumentNullException(nameof(factory));
        }

        public Task<bool> PingWebApiAsync(string baseUrl)
        {
            return _Factory.Create().PingWebApiAsync(baseUrl);
        }
    }
}
