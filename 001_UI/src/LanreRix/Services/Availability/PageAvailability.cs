/*
 * Tells, for each of twelve feature pages, whether that page can be used right now, by passing the
 * question to the logic-layer service that owns the feature. The constructor takes one service per
 * feature and stores it in a read-only field. After construction no state changes, so this class
 * puts no limit on the order of calls or on calling them concurrently. Each check method passes
 * its cancellation token on and returns the service's task as it is, without awaiting it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.Availability;
using Galbemex.Wfm.LanreRix.Logic.AvailableShifts;
using Galbemex.Wfm.LanreRix.Logic.BankList;
using Galbemex.Wfm.LanreRix.Logic.Callouts;
using Galbemex.Wfm.LanreRix.Logic.Calendar;
using Galbemex.Wfm.LanreRix.Logic.Colleagues;
using Galbemex.Wfm.LanreRix.Logic.Absence;
using Galbemex.Wfm.LanreRix.Logic.Extra;
using Galbemex.Wfm.LanreRix.Logic.Flexitime;
using Galbemex.Wfm.LanreRix.Logic.HourList;
using Galbemex.Wfm.LanreRix.Logic.Requests;
using Galbemex.Wfm.LanreRix.Logic.Workbook;

namespace LanreRix.Services.Availability;

/// <summary>
/// Internal and sealed, so only this assembly can create it and nothing can derive from it to route
/// a check differently.
/// </summary>
internal sealed class PageAvailability : IPageAvailability {
    /// <summary>
    /// Each of these twelve fields is set once in the constructor and never reassigned, and each
    /// one is read by exactly one check method below.
    /// </summary>
    private readonly ICalendarService _CalendarService;
    private readonly IAvailableShiftsService _AvailableShiftsService;
    private readonly IBankListService _BankListService;
    private readonly IRequestsService _RequestsService;
    private readonly IColleaguesService _ColleaguesService;
    private readonly ICalloutsService _CalloutsService;
    private readonly IFlexitimeService _FlexitimeService;
    private readonly IAbsenceService _AbsenceService;
    private readonly IExtraService _ExtraService;
    private readonly IHourListService _HourListService;
    private readonly IWorkbookService _WorkbookService;
    private readonly IAvailabilityService _AvailabilityService;

    /// <summary>
    /// The parameter order differs from the field order, because the extra and requests services
    /// come last here. Any call that passes arguments by position must follow this list, not the
    /// list of fields.
    /// </summary>
    public PageAvailability(
        ICalendarService calendarService,
        IAvailableShiftsService availableShiftsService,
        IBankListService bankListService,
        IColleaguesService colleaguesService,
        ICalloutsService calloutsService,
        IFlexitimeService flexitimeService,
        IAbsenceService absenceService,
        IHourListService hourListService,
        IWorkbookService workbookService,
        IAvailabilityService availabilityService,
        IExtraService extraService,
        IRequestsService requestsService
    ) {
        // Every dependency is checked when the object is built. A missing service then fails here,
        // with that parameter's name, instead of failing later as a NullReferenceException inside
        // one check method.
        _CalendarService         = calendarService        ?? throw new ArgumentNullException(nameof(calendarService));
        _AvailableShiftsService  = availableShiftsService ?? throw new ArgumentNullException(nameof(availableShiftsService));
        _BankListService         = bankListService        ?? throw new ArgumentNullException(nameof(bankListService));
        _ColleaguesService       = colleaguesService      ?? throw new ArgumentNullException(nameof(colleaguesService));
        _CalloutsService         = calloutsService        ?? throw new ArgumentNullException(nameof(calloutsService));
        _FlexitimeService        = flexitimeService       ?? throw new ArgumentNullException(nameof(flexitimeService));
        _AbsenceService          = absenceService         ?? throw new ArgumentNullException(nameof(absenceService));
        _HourListService         = hourListService        ?? throw new ArgumentNullException(nameof(hourListService));
        _WorkbookService         = workbookService        ?? throw new ArgumentNullException(nameof(workbookService));
        _AvailabilityService     = availabilityService    ?? throw new ArgumentNullException(nameof(availabilityService));
        _ExtraService            = extraService            ?? throw new ArgumentNullException(nameof(extraService));
        _RequestsService         = requestsService        ?? throw new ArgumentNullException(nameof(requestsService));
    }

    /// <summary>
    /// Returning the service's task directly adds no async state machine. An exception the service
    /// throws before it creates its task comes out of this call itself rather than out of awaiting
    /// the result. Cancellation is handled entirely by the service.
    /// </summary>
    public Task<bool> CheckCalendarAvailability(CancellationToken cancellationToken)
    {
        return _CalendarService.IsCalendarAvailable(cancellationToken);
    }

    public Task<bool> CheckAvailableShiftsAvailability(CancellationToken cancellationToken)
    {
        return _AvailableShiftsService.IsAvailableShiftsAvailableAsync(cancellationToken);
    }

    public Task<bool> CheckBankListAvailability(CancellationToken cancellationToken)
    {
        return _BankListService.IsBankListAvailableAsync(cancellationToken);
    }

    public Task<bool> CheckRequestsAvailability(CancellationToken cancellationToken)
    {
        return _RequestsService.IsRequestsAvailable(cancellationToken);
    }

    public Task<bool> CheckColleaguesAvailability(CancellationToken cancellationToken)
    {
        return _ColleaguesService.IsColleaguesAvailable(cancellationToken);
    }

    /// <summary>
    /// Callout registration is answered by IsCalloutRegistrationAvailable on the callouts service.
    /// </summary>
    public Task<bool> CheckCalloutRegistrationAvailability(CancellationToken cancellationToken)
    {
        return _CalloutsService.IsCalloutRegistrationAvailable(cancellationToken);
    }

    public Task<bool> CheckAbsenceRequestAvailability(CancellationToken cancellationToken)
    {
        return _AbsenceService.IsAbsenceRequestAvailable(cancellationToken);
    }

    public Task<bool> CheckHourListAvailability(CancellationToken cancellationToken)
    {
        return _HourListService.IsHourListAvailable(cancellationToken);
    }

    /// <summary>
    /// The flex page is answered by the flexitime service.
    /// </summary>
    public Task<bool> CheckFlexAvailability(CancellationToken cancellationToken)
    {
        return _FlexitimeService.IsFlexAvailable(cancellationToken);
    }

    public Task<bool> CheckWorkbookAvailability(CancellationToken cancellationToken)
    {
        return _WorkbookService.IsWorkbookAvailable(cancellationToken);
    }

    /// <summary>
    /// The availability-registration page is answered by IsAvailabilityAvailableAsync on the
    /// availability service.
    /// </summary>
    public Task<bool> CheckAvailabilityRegistrationAvailability(CancellationToken cancellationToken)
    {
        return _AvailabilityService.IsAvailabilityAvailableAsync(cancellationToken);
    }

    /// <summary>
    /// The extra-request page is answered by IsExtraAvailable on the extra service.
    /// </summary>
    public Task<bool> CheckExtraRequestAvailability(CancellationToken cancellationToken)
    {
        return _ExtraService.IsExtraAvailable(cancellationToken);
    }
}
