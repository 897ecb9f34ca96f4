/*
 * Serves about information by asking the factory for a version-specific IAboutService on every
 * call and forwarding the request to it, so the backing service can differ from one call to the
 * next. Resource versions are fetched only after the about model confirms that the resource name
 * is one of its keys; otherwise the result is null.
 */
using Galbemex.Wfm.LanreRix.Logic.About.Factories;
using Galbemex.Wfm.LanreRix.Logic.About.Models;

namespace Galbemex.Wfm.LanreRix.Logic.About;

public sealed class AboutService
    :
        IRestAboutService,
        IAboutService
{
    private readonly IAboutServiceFactory _AboutServiceFactory;

    public AboutService(IAboutServiceFactory aboutServiceFactory)
    {
        _AboutServiceFactory = aboutServiceFactory
            ?? throw new ArgumentNullException(nameof(aboutServiceFactory));
    }

    public async Task<AboutModel?> GetAboutAsync()
    {
        // GetAboutAsync takes no token, so the factory is called with CancellationToken.None and
        // this path cannot be cancelled.
        IAboutService aboutService = await _AboutServiceFactory.Create(CancellationToken.None);
        return await aboutService.GetAboutAsync();
    }

    public async Task<string?> GetCompanyNameAsync(CancellationToken cancellationToken)
    {
        IAboutService aboutService = await _AboutServiceFactory.Create(cancellationToken);
        return await aboutService.GetCompanyNameAsync(cancellationToken);
    }

    public async Task<AboutResourceModel?> GetResourceVersionsAsync(string resourceName)
    {
        IAboutService aboutService = await _AboutServiceFactory.Create(CancellationToken.None);
        AboutModel? aboutModel = await aboutService.GetAboutAsync();

        // For example, if resourceName is "about" and it is not a key of ApiResourceVersions, no
        // second call is made and null is returned.
        AboutResourceModel? aboutResourceModel =
            aboutModel is not null && aboutModel.ApiResourceVersions.ContainsKey(resourceName)
                ? await aboutService.GetResourceVersionsAsync(resourceName)
                : null;

        return aboutResourceModel;
    }
}
