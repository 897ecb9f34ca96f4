using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Absence.DataServices.V6;

/// <summary>
/// Extends the V5 contract: create and update also take an optional childKey and optional absence
/// property values, and GetChildrenAsync returns the children. Both GetAbsenceCodesAsync overloads
/// still require departmentCode, and only one filters by an optional absenceCodeGroup. Create takes
/// numberOfAbsenceDays, which update does not. Every nullable parameter may be omitted, and list
/// results may be null inside a successful Result.
/// </summary>
public interface IAbsenceDataService
{
    /// <summary>
    /// Gets a list of absence types.
    /// </summary>
    Task<Result<IEnumerable<Absence.Entities.AbsenceCodeGroupEntity>?>> GetAbsenceCodeGroupsAsync(
        CancellationToken cancellationToken);

    /// <summary>
    /// Gets a list of absence codes.
    /// </summary>
    Task<Result<IEnumerable<AbsenceCodeEntity>?>> GetAbsenceCodesAsync(string? absenceCodeGroup, string departmentCode, CancellationToken cancellationToken);

    /// <summary>
    /// Gets a list of absence codes.
    /// </summary>
    Task<Result<IEnumerable<AbsenceCodeEntity>?>> GetAbsenceCodesAsync(string departmentCode, CancellationToken cancellationToken);

    /// <summary>
    /// Gets a single absence code.
    /// </summary>
    Task<Result<AbsenceCodeEntity?>> GetAbsenceCodeAsync(string absenceCode, CancellationToken cancellationToken);

    /// <summary>
    /// Gets all departments the TP can use for absence registration.
    /// </summary>
    Task<Result<IEnumerable<SelfServiceDepartment>?>> GetAbsenceDepartmentsAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Gets a list of absence requests.
    /// </summary>
    Task<Result<IEnumerable<AbsenceRequestEntity>?>> GetAbsenceRequestsAsync(DateTime fromDate, DateTime toDate,
        int? count, CancellationToken cancellationToken);

    /// <summary>
    /// Get a single absence request.
    /// </summary>
    Task<Result<AbsenceRequestEntity?>> GetAbsenceRequestAsync(string absenceRequestKey, CancellationToken cancellationToken);

    /// <summary>
    /// Creates a new absence request.
    /// </summary>
    Task<Result<AbsenceRequestEntity?>> CreateAbsenceRequestAsync(EventDateTime from, EventDateTime to,
        int numberOfAbsenceDays, string absenceCode, string departmentCode, string? shiftKey, string? comment, string? childKey,
        IEnumerable<AbsencePropertyValueEntity>? absenceProperties, CancellationToken cancellationToken);

    /// <summary>
    /// Updates an existing absence request.
    /// </summary>
    Task<Result<AbsenceRequestEntity?>> UpdateAbsenceRequestAsync(string requestKey, EventDateTime from, EventDateTime to, string absenceCode,
        string departmentCode, string? shiftKey, string? comment, string? childKey, IEnumerable<AbsencePropertyValueEntity>? absenceProperties,
        CancellationToken cancellationToken);

    /// <summary>
    /// Deletes an absence request.
    /// </summary>
    Task<Result<bool>> DeleteAbsenceRequestAsync(string absenceRequestKey, CancellationToken cancellationToken);

    /// <summary>
    /// Gets a list of family branch's children.
    /// </summary>
    Task<Result<IEnumerable<ChildEntity>?>> GetChildrenAsync(CancellationToken cancellationToken);
}
