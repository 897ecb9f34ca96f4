/*
 * Picks the calendar service to use: the demo service in demo state, otherwise one chosen from the
 * calendar resources the API reports as available. The checks run in order (CalendarV2, then
 * CalendarV11, then CalendarV1) and stop at the first available one. If none is available, null is
 * returned, and every caller must handle that case.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;

namespace Galbemex.Wfm.LanreRix.Logic.Calendar
{
    internal sealed class CalendarServiceFactory : ICalendarServiceFactory
    {
        private readonly IAppStates _AppStates;
        private readonly IApiResourceService _ApiResourceService;
        private readonly Demo.ICalendarService _Demo;
        private readonly V1.ICalendarService _V1;
        private readonly V2.ICalendarService _V2;

        public CalendarServiceFactory(IAppStates appStates, IApiResourceService apiResourceService, Demo.ICalendarService demo, V1.ICalendarService v1, V2.ICalendarService v2)
        {
            _AppStates = appStates ?? throw new ArgumentNullException(nameof(appStates));
            _ApiResourceService = apiResourceService ?? throw new ArgumentNullException(nameof(apiResourceService));
            _Demo = demo ?? throw new ArgumentNullException(nameof(demo));
            _V1 = v1 ?? throw new ArgumentNullException(nameof(v1));
            _V2 = v2 ?? throw new ArgumentNullException(nameof(v2));
        }

        public async Task<ICalendarService?> Create(CancellationToken cancellationToken)
        {
            // Demo state decides the choice before any resource check is made.
            if (_AppStates.CurrentState == AppState.Demo)
                return _Demo;

            if (await _ApiResourceService.IsResourceAvailable<CalendarV2>(cancellationToken))
                return _V2;

            // CalendarV11 and CalendarV1 both map to the same V1 service. The || skips the
            // CalendarV1 check when CalendarV11 is available.
            if (await _ApiResourceService.IsResourceAvailable<CalendarV11>(cancellationToken)
                || await _ApiResourceService.IsResourceAvailable<CalendarV1>(cancellationToken))
                return _V1;

            return null;
        }
    }
}
