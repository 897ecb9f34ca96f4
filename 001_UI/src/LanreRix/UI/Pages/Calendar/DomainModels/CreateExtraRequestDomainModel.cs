/*
 * Wraps the extra and calendar services for the extra request pages: department-scoped lookups for
 * shift codes, shift categories, overtime codes and projects, plus creating, editing, deleting and
 * reading a request. Lookup methods turn a null service result into an empty sequence; the other
 * methods return the service's task unchanged. Only GetExtraRequestEventAsync goes to the calendar
 * service.
 */
using System.Collections.Generic;
using System.Threading;
using Galbemex.Wfm.LanreRix.Logic.Calendar;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.Logic.Extra;
using Galbemex.Wfm.LanreRix.Logic.Extra.Models;

namespace LanreRix.UI.Pages.Calendar.DomainModels;

/// <summary>
///     The extra request pages' access to the extra logic.
/// </summary>
public sealed class CreateExtraRequestDomainModel
{
    private readonly IExtraService _ExtraService;
    private readonly ICalendarService _CalendarService;

    public CreateExtraRequestDomainModel(IExtraService extraService, ICalendarService calendarService)
    {
        _ExtraService = extraService ?? throw new ArgumentNullException(nameof(extraService));
        _CalendarService = calendarService ?? throw new ArgumentNullException(nameof(calendarService));
    }

    /// <summary>
    /// Every other lookup, and both Create and Edit, take a department code.
    /// </summary>
    public async Task<IEnumerable<ExtraDepartmentModel>> GetDepartmentModelsAsync(CancellationToken cancellationToken = default)
        => await _ExtraService.GetExtraDepartmentsAsync(cancellationToken) ?? [];

    /// <summary>
    /// The optional key is forwarded unchanged, null included; a null list from the service becomes
    /// an empty array, here and in the three lookups below.
    /// </summary>
    public async Task<IEnumerable<ExtraShiftCodeModel>> GetShiftCodeModelsAsync(string departmentCode, string? shiftCodeKey = null, CancellationToken cancellationToken = default)
        => await _ExtraService.GetExtraShiftCodesAsync(departmentCode, shiftCodeKey!, cancellationToken) ?? [];

    public async Task<IEnumerable<ExtraShiftCategoryModel>> GetShiftCategoryModelsAsync(string departmentCode, string? shiftCategoryKey = null, CancellationToken cancellationToken = default)
        => await _ExtraService.GetExtraShiftCategoriesAsync(departmentCode, shiftCategoryKey!, cancellationToken) ?? [];

    public async Task<IEnumerable<ExtraOvertimeCodeModel>> GetOvertimeCodeModelsAsync(string departmentCode, string? overtimeCodeKey = null, CancellationToken cancellationToken = default)
        => await _ExtraService.GetExtraOvertimeCodesAsync(departmentCode, overtimeCodeKey!, cancellationToken) ?? [];

    public async Task<IEnumerable<ExtraOvertimeCodeModel>> GetProjectModelsAsync(string departmentCode, string? overtimeCodeKey = null, CancellationToken cancellationToken = default)
        => await _ExtraService.GetExtraProjectsAsync(departmentCode, overtimeCodeKey!, cancellationToken) ?? [];

    /// <summary>
    /// The strings and hours are forwarded as given; the start, end and pause values are nullable
    /// and may be left out.
    /// </summary>
    public Task<ExtraRequestModel> CreateExtraRequestAsync(string departmentCode, string overtimeCodeKey, DateTime date, string shiftCodeKey, DateTime? fromTime, DateTime? toTime, DateTime? pauseFromTime, double? pauseHours, string shiftCategoryKey, string comment, double compandingHours, string projectKey, CancellationToken cancellationToken = default)
        => _ExtraService.CreateExtraRequestAsync(departmentCode, overtimeCodeKey, date, shiftCodeKey, fromTime, toTime, pauseFromTime, pauseHours, shiftCategoryKey, comment, compandingHours, projectKey, cancellationToken);

    /// <summary>
    /// Edit takes the same values as Create plus the key of the request being changed, the same key
    /// that Delete and the two getters use.
    /// </summary>
    public Task<ExtraRequestModel> EditExtraRequestAsync(string key, string departmentCode, string overtimeCodeKey, DateTime date, string shiftCodeKey, DateTime? fromTime, DateTime? toTime, DateTime? pauseFromTime, double? pauseHours, string shiftCategoryKey, string comment, double compandingHours, string projectKey, CancellationToken cancellationToken = default)
        => _ExtraService.EditExtraRequestAsync(key, departmentCode, overtimeCodeKey, date, shiftCodeKey, fromTime, toTime, pauseFromTime, pauseHours, shiftCategoryKey, comment, compandingHours, projectKey, cancellationToken);

    public Task<bool> DeleteExtraRequestAsync(string key, CancellationToken cancellationToken = default)
        => _ExtraService.DeleteExtraRequestAsync(key, cancellationToken);

    /// <summary>
    /// Returns the extra service's own request model; GetExtraRequestEventAsync returns the
    /// calendar's event model for the same key, a type that EventViewModelFactory turns into
    /// calendar view models.
    /// </summary>
    public Task<ExtraRequestModel> GetExtraRequestAsync(string key, CancellationToken cancellationToken = default)
        => _ExtraService.GetExtraRequestAsync(key, cancellationToken);

    public Task<ExtraRequestEventModel> GetExtraRequestEventAsync(string key, CancellationToken cancellationToken = default)
        => _CalendarService.GetExtraRequestByKeyAsync(key, cancellationToken);
}
