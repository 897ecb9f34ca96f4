/*
 * Supplies the V1 API hooks for the shared about flow by forwarding about and resource-version
 * requests to the V1 data service. The company-name hook makes no data call. It returns a
 * successful result holding null.
 */
using LanguageExt.Common;

using Galbemex.Wfm.LanreRix.Data.Resources.About.DataServices.V1;
using Galbemex.Wfm.LanreRix.Data.Resources.About.Entities;
using Galbemex.Wfm.LanreRix.Logic.About.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.About.V1;

public sealed class AboutService
    :
        AboutServiceBase<AboutEntity, AboutResourceEntity>,
        IAboutService
{
    private readonly IAboutDataService _AboutDataService;

    public AboutService(
        IAboutDataService aboutDataService,
        IModelFactory<AboutEntity, AboutModel> aboutModelFactory,
        IModelFactory<AboutResourceEntity, AboutResourceModel> resourceModelFactory
    )
        : base(aboutModelFactory, resourceModelFactory)
    {
        _AboutDataService = aboutDataService ?? throw new ArgumentNullException(nameof(aboutDataService));
    }

    protected override Task<Result<AboutEntity>> InternalGetAboutAsync()
        => _AboutDataService.GetAboutAsync();

    /// <summary>
    /// Null is wrapped as a successful value rather than an error. The value handed to HandleResult
    /// for the company name is therefore null, and the token is not used.
    /// </summary>
    protected override Task<Result<string>> InternalGetCompanyNameAsync(CancellationToken cancellationToken)
        => Task.FromResult(new Result<string>((string)null!));

    protected override Task<Result<AboutResourceEntity>> InternalGetResourceVersionsAsync(string resourceName)
        => _AboutDataService.GetResourceVersionsAsync(resourceName);
}
