/*
 * Builds versioned REST GET calls for calendar events on top of AppDataServiceBase, with each
 * subclass choosing the route version through Version. GetEventsAsync fetches a date range
 * filtered by event types, while GetEventByKeyAsync fetches one event by its key plus a kind
 * string that ConvertEventTypeToKind derives from a single event type.
 */
using LanguageExt.Common;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Resources.Calendar.Constants;
using Galbemex.Wfm.LanreRix.Data.Resources.Calendar.Enums;
using Galbemex.Wfm.LanreRix.Core.Clients.Rest.Helpers;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Calendar.DataServices;

public abstract class CalendarRestDataServiceBase<TEntity>(IAppDataServiceFactory dataServiceFactory)
    : AppDataServiceBase(dataServiceFactory)
{
    /// <summary>
    /// Inserted after "v" in every route, so "1" yields api/v1/calendar/events.
    /// </summary>
    protected abstract string Version { get; }

    public Task<Result<IEnumerable<TEntity>>> GetEventsAsync(DateTime start, DateTime end, CalendarEventTypes eventTypes, CancellationToken cancellationToken)
    {
        // The enum travels as its integer value in the types query parameter.
        var eventTypesAsInt = (int)eventTypes;
        // Both bounds are cut to midnight by .Date, so a start at 14:30 is sent as 00:00 of that
        // same day and any time of day is dropped.
        return GetAsync<IEnumerable<TEntity>>($"api/v{Version}/calendar/events", cancellationToken, queryParameters: new
        {
            start = start.Date,
            end = end.Date,
            types = eventTypesAsInt,
            pageSize = 10000
        });
    }

    public Task<Result<TEntity>> GetEventByKeyAsync(string key, CalendarEventTypes eventTypes, CancellationToken cancellationToken)
    {
        // The kind goes into the URL path, where an unescaped '#' would begin a URL fragment, so
        // it is passed through RestHelper.UrlEncode first.
        var kind = RestHelper.UrlEncode(ConvertEventTypeToKind(eventTypes));
        return GetAsync<TEntity?>($"/api/v{Version}/Calendar/events/{key}/{kind}", cancellationToken);
    }

    /// <summary>
    /// Maps exactly one enum member to its kind string. Any other value, including one not named in
    /// a case, throws ArgumentOutOfRangeException before a request is sent.
    /// </summary>
    private string ConvertEventTypeToKind(CalendarEventTypes eventTypes)
    {
        switch (eventTypes)
        {
            case CalendarEventTypes.PlannedShifts:
                return "calendar#event#shift";
            case CalendarEventTypes.SubShiftCodes:
                return "calendar#event#subshift";
            case CalendarEventTypes.PlannedAbsences:
                return "calendar#event#absence";
            case CalendarEventTypes.TaskAssignments:
                return "calendar#event#task";
            case CalendarEventTypes.PlannedCallouts:
                return "calendar#event#callout";
            case CalendarEventTypes.Holidays:
                return "calendar#event#holiday";
            case CalendarEventTypes.CallOutSelfServices:
                return "calendar#event#calloutrequest";
            case CalendarEventTypes.AbsenceRequest:
                return "calendar#event#absencerequest";
            case CalendarEventTypes.ExtraRequest:
                return CalendarEventKind._ExtraRequest;
            default:
                throw new ArgumentOutOfRangeException(nameof(eventTypes), eventTypes, null);
        }
    }
}
