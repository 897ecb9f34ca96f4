/*
 * Chooses the absence service implementation for the current session: the demo service while the
 * app is in demo state, otherwise the newest API version the server reports as available. All
 * three candidates are injected up front and returned as the same instances each time; Create only
 * picks among them.
 */
using Galbemex.Wfm.LanreRix.Logic.Services.ApiResources;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;

namespace Galbemex.Wfm.LanreRix.Logic.Absence.Factories
{
    public sealed class AbsenceServiceFactory : IAbsenceServiceFactory
    {
        private readonly IAppStates _AppStates;
        private readonly IApiResourceService _ApiResourceService;
        private readonly Demo.IAbsenceService _Demo;
        private readonly V6.IAbsenceService _V6;
        private readonly V5.IAbsenceService _V5;

        public AbsenceServiceFactory(IAppStates appStates, IApiResourceService apiResourceService, Demo.IAbsenceService demo, V6.IAbsenceService v6, V5.IAbsenceService v5)
        {
            _AppStates = appStates ?? throw new ArgumentNullException(nameof(appStates));
            _ApiResourceService = apiResourceService ?? throw new ArgumentNullException(nameof(apiResourceService));
            _Demo = demo ?? throw new ArgumentNullException(nameof(demo));
            _V6 = v6 ?? throw new ArgumentNullException(nameof(v6));
            _V5 = v5 ?? throw new ArgumentNullException(nameof(v5));
        }

        public async Task<IAbsenceService> Create(CancellationToken cancellationToken)
        {
            // Demo state is checked first, so no resource availability call is made in demo mode.
            if (_AppStates.CurrentState == AppState.Demo)
                return _Demo;

            // V6 is checked before V5, so a server offering both resources gets V6; each check is
            // an awaited call that receives the cancellation token.
            if (await _ApiResourceService.IsResourceAvailable<Services.ApiResources.Resources.AbsencesV6>(cancellationToken))
                return _V6;

            if (await _ApiResourceService.IsResourceAvailable<Services.ApiResources.Resources.AbsencesV5>(cancellationToken))
                return _V5;

            // When neither resource is available null is returned despite the non-nullable return
            // type, so callers must handle a null service.
            return null!;
        }
    }
}
