/*
 * Sends each extra-shift operation to the remote API under the v1 route, delegating to the
 * inherited GetAsync, PostAsync, PutAsync and DeleteAsync helpers. Lookup calls hand their filters
 * to GetAsync as an anonymous object. Create and edit send all request fields as one object. Edit,
 * delete and fetch put the request key into the path rather than the payload.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Resources.Extra.Entities;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Extra.DataServices.V1;

public sealed class ExtraDataService : ExtraDataServiceBase, IExtraDataService
{
    public ExtraDataService(IAppDataServiceFactory dataServiceFactory) : base(dataServiceFactory) { }
    
    /// <summary>
    /// Makes the department route "/api/v1/extra/departments"; these routes start with a slash,
    /// unlike the config routes.
    /// </summary>
    protected override String Version => "v1";
    
    public Task<Result<IEnumerable<ExtraDepartmentEntity>>> GetExtraDepartmentsAsync(CancellationToken cancellationToken) =>
        GetAsync<IEnumerable<ExtraDepartmentEntity>>($"/api/{Version}/extra/departments", cancellationToken);

    /// <summary>
    /// The anonymous object takes its property names from the parameter names, so renaming a
    /// parameter renames what is handed to GetAsync.
    /// </summary>
    public Task<Result<IEnumerable<ExtraOvertimeCodeEntity>>> GetExtraOvertimeCodesAsync(String departmentCode, String overtimeCodeKey, CancellationToken cancellationToken) =>
        GetAsync<IEnumerable<ExtraOvertimeCodeEntity>>($"/api/{Version}/extra/overtimecodes", cancellationToken, new { departmentCode, overtimeCodeKey });

    public Task<Result<IEnumerable<ExtraShiftCategoryEntity>>> GetExtraShiftCategoriesAsync(String departmentCode, String shiftCategoryKey, CancellationToken cancellationToken) =>
        GetAsync<IEnumerable<ExtraShiftCategoryEntity>>($"/api/{Version}/extra/shiftcategories", cancellationToken, new { departmentCode, shiftCategoryKey });

    public Task<Result<IEnumerable<ExtraShiftCodeEntity>>> GetExtraShiftCodesAsync(String departmentCode, String shiftCodeKey, CancellationToken cancellationToken) =>
        GetAsync<IEnumerable<ExtraShiftCodeEntity>>($"/api/{Version}/extra/shiftcodes", cancellationToken, new { departmentCode, shiftCodeKey });

    /// <summary>
    /// Projects come back in the overtime-code shape, filtered by the same two values.
    /// </summary>
    public Task<Result<IEnumerable<ExtraOvertimeCodeEntity>>> GetExtraProjectsAsync(String departmentCode, String overtimeCodeKey, CancellationToken cancellationToken) =>
        GetAsync<IEnumerable<ExtraOvertimeCodeEntity>>($"/api/{Version}/extra/projects", cancellationToken, new { departmentCode, overtimeCodeKey });

    /// <summary>
    /// Posts to the selfservices collection with twelve fields and no key, and the response is read
    /// as the created ExtraRequestEntity. Pause is described by a start time plus hours, not by an
    /// end time.
    /// </summary>
    public Task<Result<ExtraRequestEntity>> CreateExtraRequest(
        String departmentCode,
        String overtimeCodeKey,
        DateTime date,
        String shiftCodeKey,
        DateTime? fromTime,
        DateTime? toTime,
        DateTime? pauseFromTime,
        Double? pauseHours,
        String shiftCategoryKey,
        String comment,
        Double compandingHours,
        String projectKey,
        CancellationToken cancellationToken) => PostAsync<ExtraRequestEntity>($"/api/{Version}/extra/selfservices", cancellationToken, new
            {
                departmentCode,
                comment,
                pauseHours,
                pauseFromTime,
                date,
                overtimeCodeKey,
                shiftCodeKey,
                fromTime,
                toTime,
                compandingHours,
                shiftCategoryKey,
                projectKey
            });

    /// <summary>
    /// Puts to the selfservices item addressed by key; the key is not repeated in the payload, and
    /// the payload matches the one create sends.
    /// </summary>
    public Task<Result<ExtraRequestEntity>> EditExtraRequest(
        String key,
        String departmentCode,
        String overtimeCodeKey,
        DateTime date,
        String shiftCodeKey,
        DateTime? fromTime,
        DateTime? toTime,
        DateTime? pauseFromTime,
        Double? pauseHours,
        String shiftCategoryKey,
        String comment,
        Double compandingHours,
        String projectKey,
        CancellationToken cancellationToken) => PutAsync<ExtraRequestEntity>($"/api/{Version}/extra/selfservices/{key}", cancellationToken, new
            {
                departmentCode,
                comment,
                pauseHours,
                pauseFromTime,
                date,
                overtimeCodeKey,
                shiftCodeKey,
                fromTime,
                toTime,
                compandingHours,
                shiftCategoryKey,
                projectKey
            });
    
    /// <summary>
    /// The Boolean comes from the DELETE response through DeleteAsync.
    /// </summary>
    public Task<Result<Boolean>> DeleteExtraRequestAsync(String key, CancellationToken cancellationToken) =>
        DeleteAsync<Boolean>($"/api/{Version}/extra/selfservices/{key}", cancellationToken);

    /// <summary>
    /// Fetches the selfservices item whose key is in the path.
    /// </summary>
    public Task<Result<ExtraRequestEntity>> GetExtraRequestAsync(String key, CancellationToken cancellationToken) =>
        GetAsync<ExtraRequestEntity>($"/api/{Version}/extra/selfservices/{key}", cancellationToken);
}
