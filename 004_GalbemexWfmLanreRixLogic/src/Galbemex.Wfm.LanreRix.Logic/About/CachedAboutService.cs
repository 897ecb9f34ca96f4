/*
 * Wraps the REST-facing about service with per-account caching. About data and the company name
 * each live in their own AccountCache. Each cache is given a loader that calls back into the
 * wrapped service and is read with the selected account's GUID. Resource-version lookups bypass
 * both caches and go straight to the wrapped service on every call. The bus and the app states are
 * only handed to the caches here.
 */
using Galbemex.Wfm.LanreRix.Logic.About.Models;
using Galbemex.Wfm.LanreRix.Logic.Common;
using Galbemex.Wfm.LanreRix.Logic.Services;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;

using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.ServiceLayer;

namespace Galbemex.Wfm.LanreRix.Logic.About;

public sealed class CachedAboutService
    :
        ServiceBase,
        IAboutService
{
    private readonly IAboutService _AboutService;
    private readonly IAccountService _AccountService;

    private readonly AccountCache<AboutModel?> _AboutModelCache;
    private readonly AccountCache<string?> _CompanyNameCache;

    public CachedAboutService(
        IRestAboutService aboutService,
        IAccountService accountService,
        IBus bus,
        IAppStates appStates
    )
        : base(accountService)
    {
        _AboutService = aboutService ?? throw new ArgumentNullException(nameof(aboutService));
        _AccountService = accountService ?? throw new ArgumentNullException(nameof(accountService));

        // The wrapped about call takes no token, so this loader discards the token the cache
        // passes in.
        _AboutModelCache = new AccountCache<AboutModel?>(
            bus,
            (_) => GetAboutFromApiAsync(),
            appStates
        );

        // The company-name loader keeps the token and forwards it to the wrapped service.
        _CompanyNameCache = new AccountCache<string?>(
            bus,
            GetCompanyNameFromApiAsync,
            appStates
        );
    }

    /// <summary>
    /// The account GUID is looked up again on each call and passed to the cache along with
    /// CancellationToken.None.
    /// </summary>
    public Task<AboutModel?> GetAboutAsync()
        => _AboutModelCache.GetCachedItem(GetSelectedAccountGuid(), CancellationToken.None);

    public Task<string?> GetCompanyNameAsync(CancellationToken cancellationToken)
        => _CompanyNameCache.GetCachedItem(GetSelectedAccountGuid(), cancellationToken);

    public Task<AboutResourceModel?> GetResourceVersionsAsync(string resourceName)
        => _AboutService.GetResourceVersionsAsync(resourceName);

    private Task<AboutModel?> GetAboutFromApiAsync()
        => _AboutService.GetAboutAsync();

    private Task<string?> GetCompanyNameFromApiAsync(CancellationToken cancellationToken)
        => _AboutService.GetCompanyNameAsync(cancellationToken);
}
