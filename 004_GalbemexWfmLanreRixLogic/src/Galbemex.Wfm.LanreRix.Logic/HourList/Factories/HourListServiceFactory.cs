/*
 * Chooses which hour list implementation callers get: the demo service whenever the app is in demo
 * state, otherwise the newest timesheet API version the server offers, or null if neither version
 * is available. Availability is asked of IApiResourceService on each Create call, so no choice is
 * cached.
 */
using Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;

namespace Galbemex.Wfm.LanreRix.Logic.HourList.Factories
{
    public sealed class HourListServiceFactory : IHourListServiceFactory
    {
        private readonly IAppStates _AppStates;
        private readonly IApiResourceService _ApiResourceService;
        private readonly Demo.IHourListService _Demo;
        private readonly V1.IHourListService _V1;
        private readonly V1._1.IHourListService _V11;

        public HourListServiceFactory(
            IAppStates appStates,
            IApiResourceService apiResourceService,
            Demo.IHourListService demo,
            V1.IHourListService v1,
            V1._1.IHourListService v11)
        {
            _AppStates = appStates ?? throw new ArgumentNullException(nameof(appStates));
            _ApiResourceService = apiResourceService ?? throw new ArgumentNullException(nameof(apiResourceService));
            _Demo = demo ?? throw new ArgumentNullException(nameof(demo));
            _V1 = v1 ?? throw new ArgumentNullException(nameof(v1));
            _V11 = v11 ?? throw new ArgumentNullException(nameof(v11));
        }

        public async Task<IHourListService?> Create(CancellationToken cancellationToken)
        {
            // Checked first, so demo mode never queries the API resource service.
            if (_AppStates.CurrentState == AppState.Demo)
            {
                return _Demo;
            }

            // V1.1 is tested before V1, so when both are available the newer service wins;
            // swapping the checks would hand callers V1 instead.
            if (await _ApiResourceService.IsResourceAvailable<TimeSheetsV11>(cancellationToken))
            {
                return _V11;
            }

            if (await _ApiResourceService.IsResourceAvailable<TimeSheetsV1>(cancellationToken))
            {
                return _V1;
            }

            return null;
        }
    }
}
