/*
 * Bundles the shared dependencies a data service uses as read-only properties: configuration, REST
 * client, token handler, connection service, message bus and application states.
 */
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Data.Common.Interfaces;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Data.Authentication;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Connection;

namespace Galbemex.Wfm.LanreRix.Data.Common.Factories;

public interface IAppDataServiceFactory
{
    IDataServiceConfiguration Configuration { get; }
    IAppHttpClient RestClient { get; }
    ITokenHandler TokenHandler { get; }
    IConnectionService ConnectionService { get; }
    IBus Bus { get; }
    IAppStates AppStates { get; }
}
