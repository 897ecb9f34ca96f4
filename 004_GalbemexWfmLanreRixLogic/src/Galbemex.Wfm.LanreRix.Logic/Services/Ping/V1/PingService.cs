namespace Galbemex.Wfm.LanreRix.Logic.Services.Ping.V1
{
    using System;
    using System.Threading.Tasks;
    using Galbemex.Wfm.LanreRix.Core.Clients.Rest.Exceptions;
    using Galbemex.Wfm.LanreRix.Data.Resources.Ping.DataService.V1;

    /// <summary>
    /// Type to use when ping the Web API.
    /// </summary>
    public sealed class PingService : IPingService
    {
        /// <summary>
        /// The ping data service.
        /// </summary>
        private readonly IPingDataService _DataService;

        /// <summary>
        /// Initializes a new instance of the <see cref="PingService"/> class.
        /// </summary>
        /// <param name="dataService">The DataService instance.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="dataService"/> cannot be <see langword="null"/>.
        /// </exception>
        public PingService(IPingDataService dataService)
        {
            _DataService = dataService ?? throw new ArgumentNullException(nameof(dataService));
        }

        /// <inheritdoc />
        public async Task<bool> PingWebApiAsync(string baseUrl)
        {
            try
            {
                // Only RestRequestException turns into false; any other exception reaches the
                // caller.
                return await _DataService.PingWebApiAsync(baseUrl);
            }
            catch (RestRequestException)
            {
                return false;
            }
        }
    }
}
