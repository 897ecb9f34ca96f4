using Galbemex.Wfm.LanreRix.Logic.Extra.Demo;
using Galbemex.Wfm.LanreRix.Logic.Extra.V1;
using Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;

namespace Galbemex.Wfm.LanreRix.Logic.Extra.Factories;

/// <summary>
/// Service responsible for creating IExtra.
/// </summary>
public sealed class ExtraServiceFactory : IExtraServiceFactory
{
    private readonly IAppStates _AppStates;
    private readonly IApiResourceService _ApiResourceService;
    private readonly Demo.IExtraService _Demo;
    private readonly V1.IExtraService _V1;

    /// <summary>
    /// Create a new instance of the <see cref="ExtraServiceFactory"/> class.
    /// </summary>
    /// <param name="appStates">The application states service.</param>
    /// <param name="apiResourceService">The API resource availability service.</param>
    /// <param name="demo">The Demo service.</param>
    /// <param name="v1">The Service that uses API version 1.</param>
    /// <exception cref="ArgumentNullException">Some of the arguments were null.</exception>
    public ExtraServiceFactory(IAppStates appStates, IApiResourceService apiResourceService, Demo.IExtraService demo, Galbemex.Wfm.LanreRix.Logic.Extra.V1.IExtraService v1)
    {
        _AppStates = appStates ?? throw new ArgumentNullException(nameof(appStates));
        _ApiResourceService = apiResourceService ?? throw new ArgumentNullException(nameof(apiResourceService));
        _Demo = demo ?? throw new ArgumentNullException(nameof(demo));
        _V1 = v1 ?? throw new ArgumentNullException(nameof(v1));
    }

    /// <summary>
    /// Creates a instance of <see cref="IExtraService"/> class.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represent the work queued to execute. If the resource is not available, return a task with a null value.</returns>
    public async Task<IExtraService?> Create(CancellationToken cancellationToken)
    {
        if (_AppStates.CurrentState == AppState.Demo)
            return _Demo;

        if (await _ApiResourceService.IsResourceAvailable<ExtraV1>(cancellationToken))
            return _V1;

        return null;
    }
}
