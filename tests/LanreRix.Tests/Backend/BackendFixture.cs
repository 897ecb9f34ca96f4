using Backend;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Common.Models;
using Galbemex.Wfm.LanreRix.Data.Resources.Activation.DataServices;
using Galbemex.Wfm.LanreRix.Logic.Configurations;
using Galbemex.Wfm.LanreRix.Logic.Constants;
using Galbemex.Wfm.LanreRix.Logic.Repositories;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;
using Galbemex.Wfm.LanreRix.Logic.Services.Settings;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.DeviceProviders;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Connection;
using Galbemex.Wfm.LanreRix.ServiceLayer.Storage;
using LanreRix.ExtensionMethods;
using LanreRix.Tests.Logic;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Hosting;

namespace LanreRix.Tests.Backend;

/// <summary>
/// The stub server on a free loopback port, and the app's registrations; the account is activated through the device-code flow.
/// The app's platform services (settings, secure storage, connectivity, device information) are small fakes.
/// </summary>
public class BackendFixture : IAsyncLifetime
{
    private WebApplication? _Server;
    private ServiceProvider _Services = null!;

    public AccountRepository Accounts { get; private set; } = null!;

    public T Get<T>() where T : notnull => _Services.GetRequiredService<T>();

    /// <summary>The seed the server starts with.</summary>
    protected virtual string SeedPath => Path.Combine(AppContext.BaseDirectory, "seed.json");

    public async Task InitializeAsync()
    {
        _Server = BackendServer.Start(SeedPath);
        var baseUrl = _Server.BaseAddress();

        var services = MauiApp.CreateBuilder().RegisterServices().Services;
        services.AddSingleton<IAppStates>(new AppStates { CurrentState = AppState.OnPremise });
        services.AddSingleton<IBus>(new Bus());
        services.AddSingleton<IAccountStoreService, AccountStore>();
        services.AddSingleton<AccountRepository>();
        services.AddSingleton(r => Fake.Of<IAccountService>(m => m.Name == nameof(IAccountService.GetSelectedAccount)
            ? r.GetRequiredService<AccountRepository>().GetSelectedAccount() : null));
        services.AddSingleton(Fake.Of<IAccountSettingsService>(_ => null));
        services.AddSingleton(Fake.Of<IAppVersionProvider>(m => m.Name == "get_AppVersion" ? "1.0.0" : null));
        services.AddSingleton(Fake.Of<IDeviceMetadataFactory>(_ => new DeviceMetadata { Model = "Test", PlatformName = "Test" }));
        services.AddSingleton(Fake.Of<IConnectionService>(m => m.Name == "get_HasInternetConnection" ? true : null));
        _Services = services.BuildServiceProvider();

        var activation = Get<IActivationDataService>();
        var instructions = (await activation.GetDeviceCodeInstructionsAsync(baseUrl, AppConstants.ClientId, AppConstants.Scope, null, CancellationToken.None))
            .Match(i => i, e => throw e);
        var token = (await activation.GetAccessTokensIsGrantedAsync(baseUrl, instructions.DeviceCode, AppConstants.GrantType, null, AppConstants.ClientId))
            .Match(t => t, e => throw e);
        Accounts = Get<AccountRepository>();
        await Accounts.SetSelectedAccountAsync(Accounts.CreateAccount("Sunnvik Hospital", baseUrl, token.AccessToken, token.RefreshToken));
    }

    public async Task DisposeAsync()
    {
        await _Services.DisposeAsync();
        if (_Server is not null)
        {
            await _Server.DisposeAsync();
        }
    }

    /// <summary>The phone's secure storage, in memory.</summary>
    private sealed class AccountStore : IAccountStoreService
    {
        private readonly Dictionary<string, IDictionary<string, string>> _Credentials = new();

        public Task<IDictionary<string, string>> GetAccountSecureStorageLookupAsync(string accountGuid) => Task.FromResult(_Credentials.GetValueOrDefault(accountGuid)!);
        public Task SaveCredentials(string accountGuid, IDictionary<string, string> valueLookup) => Task.FromResult(_Credentials[accountGuid] = valueLookup);
        public Task SaveRefreshToken(string accountGuid, string refreshToken) => Task.FromResult(_Credentials[accountGuid][CredentialStorageKeys.RefreshToken] = refreshToken);
        public void DeleteCredentials(string accountGuid) => _Credentials.Remove(accountGuid);
        public Task RemoveUnusedAccountsFromSecureStorage(IEnumerable<string> existingAccountGuids) => Task.CompletedTask;
    }
}
