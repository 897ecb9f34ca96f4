/*
 * Binds the shared calendar REST calls to V1 EventEntity results and to version-1 routes such as
 * api/v1/calendar/events.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Entities.V1;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Calendar.DataServices.V1;

public sealed class CalendarDataService(IAppDataServiceFactory dataServiceFactory)
    : CalendarRestDataServiceBase<EventEntity>(dataServiceFactory), ICalendarDataService
{
    protected override string Version => "1";
}
