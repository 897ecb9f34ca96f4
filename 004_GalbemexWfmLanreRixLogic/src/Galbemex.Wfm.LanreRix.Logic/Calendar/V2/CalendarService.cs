/*
 * Version-2 calendar service that fetches EventEntity records through the V2 calendar data
 * service. CalendarServiceBase builds the models and handles absences and extras. Each override
 * forwards to the data service and returns its Result unchanged, so failures are never thrown
 * here.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Entities.V2;
using Galbemex.Wfm.LanreRix.Data.Resources.Calendar.DataServices.V2;
using Galbemex.Wfm.LanreRix.Data.Resources.Calendar.Enums;
using Galbemex.Wfm.LanreRix.Logic.Absence;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.Logic.Extra;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Calendar.V2;

internal sealed class CalendarService : CalendarServiceBase<EventEntity>, ICalendarService
{
    private readonly ICalendarDataService _DataService;

    public CalendarService(ICalendarDataService dataService, IModelFactory<EventEntity, EventModelBase> modelFactory, IAbsenceService absenceService, IExtraService extraService) : base(modelFactory, absenceService, extraService)
    {
        // A null data service fails at construction rather than on the first fetch.
        _DataService = dataService ?? throw new ArgumentNullException(nameof(dataService));
    }

    protected override Task<Result<IEnumerable<EventEntity>>> InternalGetEventsAsync(DateTime start, DateTime end, CalendarEventTypes eventTypes, CancellationToken cancellationToken)
    {
        return _DataService.GetEventsAsync(start, end, eventTypes, cancellationToken);
    }

    protected override async Task<Result<IEnumerable<EventEntity>>> InternalGetEventsAsync(DateTime start, DateTime end, CancellationToken cancellationToken)
    {
        // Without explicit types, the base's default event types are awaited first and only then
        // used for the query, so the two calls run one after the other.
        var eventTypes = await GetDefaultCalendarEventTypes(cancellationToken);

        return await InternalGetEventsAsync(start, end, eventTypes, cancellationToken);
    }

    protected override Task<Result<EventEntity>> InternalGetEventByKeyAsync(string key, CalendarEventTypes eventTypes, CancellationToken cancellationToken)
    {
        // Lookup is by key string, matching V2 entities, which carry Key rather than Id.
        return _DataService.GetEventByKeyAsync(key, eventTypes, cancellationToken);
    }
}
