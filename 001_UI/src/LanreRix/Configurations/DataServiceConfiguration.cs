/*
 * Supplies the data layer with its connection settings. The server URL and routing id are read
 * from the account service's selected account on every property access, so they follow whichever
 * account is currently selected. The client id comes from app constants and the version comes from
 * the version provider.
 */
using System;
using Galbemex.Wfm.LanreRix.Data.Common.Interfaces;
using Galbemex.Wfm.LanreRix.Logic.Constants;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;
using Galbemex.Wfm.LanreRix.ServiceLayer.DeviceProviders;

namespace LanreRix.Configurations;

public sealed class DataServiceConfiguration : IDataServiceConfiguration
{
    private readonly IAccountService _AccountService;
    private readonly IAppVersionProvider _AppVersionProvider;

    public DataServiceConfiguration(IAccountService accountService, IAppVersionProvider appVersionProvider)
    {
        // Both dependencies are required, so a null argument fails here at construction and not
        // later when a property is read.
        _AccountService     = accountService     ?? throw new ArgumentNullException(nameof(accountService));
        _AppVersionProvider = appVersionProvider ?? throw new ArgumentNullException(nameof(appVersionProvider));
    }

    /// <inheritdoc />
    public string BaseUrl => _AccountService.GetSelectedAccount().OnPremiseUrl;

    /// <inheritdoc />
    public string RoutingId => _AccountService.GetSelectedAccount()?.RoutingId;

    /// <inheritdoc />
    public string ClientId => AppConstants.ClientId;

    /// <inheritdoc />
    public string AppVersion => _AppVersionProvider.AppVersion;

}
