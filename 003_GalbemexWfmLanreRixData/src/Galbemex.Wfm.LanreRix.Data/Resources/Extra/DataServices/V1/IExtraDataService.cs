/*
 * Contract for extra requests: a department list, per-department lookups of overtime codes, shift
 * categories, shift codes and projects, then create, edit, fetch and delete of a single request by
 * key. The lookups and the create and edit calls share the same department code and key parameter
 * names, and every call takes a cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Resources.Extra.Entities;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Extra.DataServices.V1;

public interface IExtraDataService
{
    public Task<Result<IEnumerable<ExtraDepartmentEntity>>> GetExtraDepartmentsAsync(CancellationToken cancellationToken);

    /// <summary>
    /// The key parameter on this lookup and the next three is nullable, so a caller may pass null
    /// and send only the department code.
    /// </summary>
    public Task<Result<IEnumerable<ExtraOvertimeCodeEntity>>> GetExtraOvertimeCodesAsync(
        string departmentCode, string? overtimeCodeKey, CancellationToken cancellationToken);
        
    public Task<Result<IEnumerable<ExtraShiftCategoryEntity>>> GetExtraShiftCategoriesAsync(
        string departmentCode, string? shiftCategoryKey, CancellationToken cancellationToken);
        
    public Task<Result<IEnumerable<ExtraShiftCodeEntity>>> GetExtraShiftCodesAsync(
        string departmentCode, string? shiftCodeKey, CancellationToken cancellationToken);
        
    /// <summary>
    /// Projects come back as the same entity type as overtime codes, and the optional filter
    /// parameter is named overtimeCodeKey here too.
    /// </summary>
    public Task<Result<IEnumerable<ExtraOvertimeCodeEntity>>> GetExtraProjectsAsync(
        string departmentCode, string? overtimeCodeKey, CancellationToken cancellationToken);

    public Task<Result<ExtraRequestEntity>> CreateExtraRequest(
        string departmentCode, string overtimeCodeKey, DateTime date,
        string shiftCodeKey, DateTime? fromTime, DateTime? toTime, DateTime? pauseFromTime, double? pauseHours,
        string shiftCategoryKey, string? comment, double compandingHours, string? projectKey,
        CancellationToken cancellationToken);

    /// <summary>
    /// Takes the request key first, followed by exactly the parameter list of CreateExtraRequest.
    /// </summary>
    public Task<Result<ExtraRequestEntity>> EditExtraRequest(
        string key, string departmentCode, string overtimeCodeKey, DateTime date,
        string shiftCodeKey, DateTime? fromTime, DateTime? toTime, DateTime? pauseFromTime, double? pauseHours,
        string shiftCategoryKey, string? comment, double compandingHours, string? projectKey,
        CancellationToken cancellationToken);

    /// <summary>
    /// Deletion reports a bool inside the Result rather than an entity.
    /// </summary>
    public Task<Result<bool>> DeleteExtraRequestAsync(string key, CancellationToken cancellationToken);

    public Task<Result<ExtraRequestEntity>> GetExtraRequestAsync(string key, CancellationToken cancellationToken);
}
