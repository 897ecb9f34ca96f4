/*
 * Chooses which workbook service implementation a caller gets. The demo service is returned
 * whenever the app is in demo state. Otherwise the V1 service is returned only if the API reports
 * the WorkbookV1 resource as available, and null is returned when it is not. The choice is made
 * again on every Create call and is not cached.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;

namespace Galbemex.Wfm.LanreRix.Logic.Workbook.Factories;

public sealed class WorkbookServiceFactory : IWorkbookServiceFactory
{
    private readonly IAppStates _AppStates;
    private readonly IApiResourceService _ApiResourceService;
    private readonly Demo.IWorkbookService _Demo;
    private readonly V1.IWorkbookService _V1;

    public WorkbookServiceFactory(IAppStates appStates, IApiResourceService apiResourceService, Demo.IWorkbookService demo, V1.IWorkbookService v1)
    {
        _AppStates = appStates;
        _ApiResourceService = apiResourceService ?? throw new ArgumentNullException(nameof(apiResourceService));
        _Demo = demo ?? throw new ArgumentNullException(nameof(demo));
        _V1 = v1 ?? throw new ArgumentNullException(nameof(v1));
    }

    public async Task<IWorkbookService> Create(CancellationToken cancellationToken)
    {
        // Demo state is checked first, so demo mode never makes the resource availability call.
        if (_AppStates.CurrentState is AppState.Demo)
        {
            return _Demo;
        }
        
        if (await _ApiResourceService.IsResourceAvailable<WorkbookV1>(cancellationToken))
        {
            return _V1;
        }

        // Null reaches the caller here, so callers must handle a missing service.
        return default;
    }
}
