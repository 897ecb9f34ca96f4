/*
 * Holds the six dependencies a data service works with: account configuration, REST client, token
 * handler, connection service, message bus and app states. The constructor checks the arguments in
 * order and throws ArgumentNullException naming the first null one, so a constructed instance
 * never exposes a null dependency. The properties are get-only, so every reader sees the
 * references set at construction for the whole life of the instance. The class builds no objects
 * itself; it only passes on what it was given.
 */
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Data.Common.Interfaces;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Data.Authentication;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Connection;

namespace Galbemex.Wfm.LanreRix.Data.Common.Factories;

/// <summary>
/// What every data service needs: the selected account's configuration, the REST client, tokens, connection state,
/// the bus and the app's state.
/// </summary>
public sealed class AppDataServiceFactory : IAppDataServiceFactory
{
    public AppDataServiceFactory(IDataServiceConfiguration configuration, IAppHttpClient restClient, ITokenHandler tokenHandler,
        IConnectionService connectionService, IBus bus, IAppStates appStates)
    {
        Configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
        RestClient = restClient ?? throw new ArgumentNullException(nameof(restClient));
        TokenHandler = tokenHandler ?? throw new ArgumentNullException(nameof(tokenHandler));
        ConnectionService = connectionService ?? throw new ArgumentNullException(nameof(connectionService));
        Bus = bus ?? throw new ArgumentNullException(nameof(bus));
        AppStates = appStates ?? throw new ArgumentNullException(nameof(appStates));
    }

    public IDataServiceConfiguration Configuration { get; }
    public IAppHttpClient RestClient { get; }
    public ITokenHandler TokenHandler { get; }
    public IConnectionService ConnectionService { get; }
    public IBus Bus { get; }
    public IAppStates AppStates { get; }
}
