using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Data.Common.Interfaces;
using Galbemex.Wfm.LanreRix.Data.Resources.Activation.DataServices;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Logging;

namespace Galbemex.Wfm.LanreRix.Data.Common;

/// <summary>
/// Http client for the web API of an on-premise installation, reached directly at the account's address.
/// </summary>
public sealed class OnPremiseAppHttpClient : AppHttpClientBase, IAppHttpClient
{
    /// <summary>
    /// Adds nothing to AppHttpClientBase. Every request goes through the base class with these four
    /// dependencies.
    /// </summary>
    public OnPremiseAppHttpClient(HttpClient httpClient, IBus bus, IActivationDataService activationDataService, ILogger logger)
        : base(httpClient, bus, activationDataService, logger)
    {
    }
}
