/*
 * Wraps the absence and calendar services for the absence request pages. List queries return an
 * empty sequence where a service returns null; calls about one request pass the service's task
 * through as is, so a null result reaches the caller. Absence codes are asked per department, so a
 * department code, such as the Code of a department model, must be known first.
 */
using System.Collections.Generic;
using System.Threading;
using Galbemex.Wfm.LanreRix.Core.Intervals;
using Galbemex.Wfm.LanreRix.Logic.Absence;
using Galbemex.Wfm.LanreRix.Logic.Absence.Models;
using Galbemex.Wfm.LanreRix.Logic.Calendar;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;

namespace LanreRix.UI.Pages.Calendar.DomainModels;

/// <summary>
///     The absence request pages' access to the absence and calendar logic.
/// </summary>
public sealed class AbsenceDomainModel
{
    private readonly IAbsenceService _AbsenceService;
    private readonly ICalendarService _CalendarService;

    public AbsenceDomainModel(IAbsenceService absenceService, ICalendarService calendarService)
    {
        _AbsenceService = absenceService ?? throw new ArgumentNullException(nameof(absenceService));
        _CalendarService = calendarService ?? throw new ArgumentNullException(nameof(calendarService));
    }

    /// <summary>
    /// The ?? applies to the awaited result, so a null list from the service becomes an empty array
    /// that the view model factories can enumerate.
    /// </summary>
    public async Task<IEnumerable<AbsenceDepartmentModel>> GetDepartmentModels(CancellationToken cancellationToken = default)
        => await _AbsenceService.GetAbsenceDepartmentsAsync(cancellationToken) ?? [];

    public async Task<IEnumerable<AbsenceCodeModel>> GetAbsenceCodeModels(string departmentCode, CancellationToken cancellationToken = default)
        => await _AbsenceService.GetAbsenceCodesAsync(departmentCode, cancellationToken) ?? [];

    public async Task<IEnumerable<ChildModel>> GetChildModels(CancellationToken cancellationToken = default)
        => await _AbsenceService.GetChildrenAsync(cancellationToken) ?? [];

    public async Task<IEnumerable<PlannedShiftEventModelBase>> GetPlannedShiftModels(DateTime fromDate, DateTime toDate, CancellationToken cancellationToken = default)
        => await _CalendarService.GetPlannedShiftsAsync(fromDate, toDate, cancellationToken) ?? [];

    /// <summary>
    /// Fetches every calendar event in the range and keeps only absence requests; OfType also drops
    /// null entries, and it filters lazily each time the result is enumerated.
    /// </summary>
    public async Task<IEnumerable<AbsenceRequestEventModel>> GetAbsenceRequestEvents(DateTime fromDate, DateTime toDate, CancellationToken cancellationToken = default)
        => (await _CalendarService.GetEventsAsync(fromDate, toDate, cancellationToken) ?? []).OfType<AbsenceRequestEventModel>();

    /// <summary>
    /// Passes the service's possibly null result through unchanged.
    /// </summary>
    public Task<AbsenceRequestModel?> GetAbsenceRequest(string key, CancellationToken cancellationToken = default)
        => _AbsenceService.GetAbsenceRequestAsync(key, cancellationToken);

    /// <summary>
    /// Create and Update take the same arguments except the existing request's key; the optional
    /// codes, shift key, comment and child key may be null and are forwarded as given.
    /// </summary>
    public Task<AbsenceRequestModel?> CreateAbsenceRequest(Interval<DateTime> interval, bool isAllDayEvent, int numberOfAbsenceDays, string? absenceCode, string? departmentCode, string? shiftKey, string? comment, string? childKey, IEnumerable<AbsencePropertyValueModel> absenceProperties, CancellationToken cancellationToken = default)
        => _AbsenceService.CreateAbsenceRequestAsync(interval, isAllDayEvent, numberOfAbsenceDays, absenceCode, departmentCode, shiftKey, comment, childKey, absenceProperties, cancellationToken);

    public Task<AbsenceRequestModel?> UpdateAbsenceRequest(string key, Interval<DateTime> interval, bool isAllDayEvent, int numberOfAbsenceDays, string? absenceCode, string? departmentCode, string? shiftKey, string? comment, string? childKey, IEnumerable<AbsencePropertyValueModel> absenceProperties, CancellationToken cancellationToken = default)
        => _AbsenceService.UpdateAbsenceRequestAsync(key, interval, isAllDayEvent, numberOfAbsenceDays, absenceCode, departmentCode, shiftKey, comment, childKey, absenceProperties, cancellationToken);

    /// <summary>
    /// Passes the service's boolean result through without interpreting it.
    /// </summary>
    public Task<bool> DeleteAbsenceRequest(string key, CancellationToken cancellationToken = default)
        => _AbsenceService.DeleteAbsenceRequestAsync(key, cancellationToken);
}
