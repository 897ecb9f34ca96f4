/*
 * Demo implementation of the ping service that forwards the base URL straight to the demo ping
 * data service; unlike the V1 service it does not catch RestRequestException.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.Ping.Demo
{
    using System;
    using System.Threading.Tasks;
    using Galbemex.Wfm.LanreRix.Data.Resources.Ping.DataService.V1;
    using Data = Galbemex.Wfm.LanreRix.Data.Resources.Ping.DataService.Demo;

    public sealed class PingService : IPingService
    {
        private readonly Data.IPingDataService _DataService;

        public PingService(Data.IPingDataService dataService)
        {
            _DataService = dataService ?? throw new ArgumentNullException(nameof(dataService));
        }

        /// <inheritdoc />
        public Task<bool> PingWebApiAsync(string baseUrl)
        {
            return _DataService.PingWebApiAsync(baseUrl);
        }
    }
}
