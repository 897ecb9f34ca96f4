/*
 * Binds the shared calendar REST calls to V2 EventEntity results and to version-2 routes such as
 * api/v2/calendar/events.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Entities.V2;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Calendar.DataServices.V2;

public sealed class CalendarDataService(IAppDataServiceFactory dataServiceFactory)
    : CalendarRestDataServiceBase<EventEntity>(dataServiceFactory), ICalendarDataService
{
    protected override string Version => "2";
}
