/*
 * Provides the shared flow for the versioned about services. A subclass supplies the raw fetch in
 * each Internal* hook. The public methods pass the returned Result to the inherited HandleResult,
 * together with a mapping and null as the fallback argument. Entities become models through the
 * two injected model factories, while company names are passed through without mapping. Callers
 * therefore get a model, a string or null rather than a Result.
 */
using LanguageExt.Common;

using Galbemex.Wfm.LanreRix.Data.Resources.About.Entities;
using Galbemex.Wfm.LanreRix.Logic.About.Models;
using Galbemex.Wfm.LanreRix.Logic.Common;

namespace Galbemex.Wfm.LanreRix.Logic.About;

public abstract class AboutServiceBase<TAboutEntity, TResourceEntity>
    :
        RestServiceBase
    where
        TAboutEntity : class
    where
        TResourceEntity :  class
{
    private readonly ServiceLayer.Logic.IModelFactory<TAboutEntity, AboutModel> _AboutModelFactory;
    private readonly ServiceLayer.Logic.IModelFactory<TResourceEntity, AboutResourceModel> _ResourceModelFactory;

    public AboutServiceBase(
        ServiceLayer.Logic.IModelFactory<TAboutEntity, AboutModel> aboutModelFactory,
        ServiceLayer.Logic.IModelFactory<TResourceEntity, AboutResourceModel> resourceModelFactory
    )
    {
        _AboutModelFactory = aboutModelFactory
            ?? throw new ArgumentNullException(nameof(aboutModelFactory));
        _ResourceModelFactory = resourceModelFactory
            ?? throw new ArgumentNullException(nameof(resourceModelFactory));
    }

    public async Task<AboutModel?> GetAboutAsync()
    {
        Result<TAboutEntity> result = await InternalGetAboutAsync();

        // The factory works on sequences, so the single entity is wrapped in a one-element
        // collection. FirstOrDefault takes the one model back, or null if the factory yields none.
        return HandleResult<TAboutEntity, AboutModel?>(
            result,
            (TAboutEntity entity) => _AboutModelFactory.CreateModels([entity]).FirstOrDefault(),
            null
        );
    }

    public async Task<string?> GetCompanyNameAsync(CancellationToken cancellationToken)
    {
        Result<string> result = await InternalGetCompanyNameAsync(cancellationToken);

        return HandleResult<string>(result, null);
    }

    public async Task<AboutResourceModel?> GetResourceVersionsAsync(string resourceName)
    {
        Result<TResourceEntity> result = await InternalGetResourceVersionsAsync(resourceName);

        // This uses the same single-entity wrapping as the about model mapping above.
        return HandleResult<TResourceEntity, AboutResourceModel?>(
            result,
            (TResourceEntity entity) => _ResourceModelFactory.CreateModels([entity]).FirstOrDefault(),
            null
        );
    }

    protected abstract Task<Result<TAboutEntity>> InternalGetAboutAsync();

    protected abstract Task<Result<string>> InternalGetCompanyNameAsync(CancellationToken cancellationToken);

    protected abstract Task<Result<TResourceEntity>> InternalGetResourceVersionsAsync(string resourceName);
}
