/*
 * Implements the extra-request operations by overriding the Internal hooks of ExtraServiceBase and
 * forwarding each one to the injected IExtraDataService. The five model factories go straight to
 * the base constructor, and this class keeps only the data service. Each override awaits the data
 * service and returns its Result unchanged. Failures reported inside a Result pass through
 * untouched, and exceptions thrown by the data service propagate to the caller.
 */
using System.Diagnostics.CodeAnalysis;
using Galbemex.Wfm.LanreRix.Data.Resources.Extra.DataServices.Demo;
using Galbemex.Wfm.LanreRix.Data.Resources.Extra.Entities;
using Galbemex.Wfm.LanreRix.Logic.Extra.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;
using LanguageExt.Common;

namespace Galbemex.Wfm.LanreRix.Logic.Extra.Demo;

internal sealed class ExtraService : ExtraServiceBase, IExtraService
{
    /// <summary>
    /// Data source for every override; set once in the constructor and never null after it.
    /// </summary>
    private readonly IExtraDataService _DataService;

    [SuppressMessage("Usage", "CA2214:Do not call overridable methods in constructors")]
    public ExtraService(
        IModelFactory<ExtraDepartmentEntity, ExtraDepartmentModel> extraDepartmentModelFactory,
        IModelFactory<ExtraOvertimeCodeEntity, ExtraOvertimeCodeModel> extraOvertimeCodeModelFactory,
        IModelFactory<ExtraShiftCategoryEntity, ExtraShiftCategoryModel> extraShiftCategoryModelFactory,
        IModelFactory<ExtraShiftCodeEntity, ExtraShiftCodeModel> extraShiftCodeModelFactory,
        IModelFactory<ExtraRequestEntity, ExtraRequestModel> extraRequestModelFactory,
        IExtraDataService dataService
    )
        : base(
            extraDepartmentModelFactory,
            extraOvertimeCodeModelFactory,
            extraShiftCategoryModelFactory,
            extraShiftCodeModelFactory,
            extraRequestModelFactory
        )
    {
        // Null is rejected here, so the overrides below can call the data service without checks.
        _DataService = dataService ?? throw new ArgumentNullException(nameof(dataService));
    }

    /// <summary>
    /// The key is passed through as given; what an unknown key yields is decided by the data
    /// service.
    /// </summary>
    protected override async Task<Result<bool>> InternalDeleteExtraRequestAsync(string key, CancellationToken cancellationToken)
    {
        return await _DataService.DeleteExtraRequestAsync(key, cancellationToken);
    }

    protected override async Task<Result<IEnumerable<ExtraDepartmentEntity>>> InternalGetExtraDepartmentsAsync(CancellationToken cancellationToken)
    {
        return await _DataService.GetExtraDepartmentsAsync(cancellationToken);
    }

    /// <summary>
    /// departmentCode and overtimeCodeKey are forwarded as they are, in the same order; no
    /// filtering or mapping of the returned entities happens here.
    /// </summary>
    protected override async Task<Result<IEnumerable<ExtraOvertimeCodeEntity>>> InternalGetExtraOvertimeCodesAsync(
        string departmentCode,
        string overtimeCodeKey,
        CancellationToken cancellationToken
    )
    {
        return await _DataService.GetExtraOvertimeCodesAsync(departmentCode, overtimeCodeKey, cancellationToken);
    }

    protected override async Task<Result<IEnumerable<ExtraShiftCategoryEntity>>> InternalGetExtraShiftCategoriesAsync(
        string departmentCode,
        string shiftCategoryKey,
        CancellationToken cancellationToken
    )
    {
        return await _DataService.GetExtraShiftCategoriesAsync(departmentCode, shiftCategoryKey, cancellationToken);
    }

    protected override async Task<Result<IEnumerable<ExtraShiftCodeEntity>>> InternalGetExtraShiftCodesAsync(
        string departmentCode,
        string shiftCodeKey,
        CancellationToken cancellationToken
    )
    {
        return await _DataService.GetExtraShiftCodesAsync(departmentCode, shiftCodeKey, cancellationToken);
    }

    /// <summary>
    /// Arguments are passed by position. Several neighbouring parameters share a type (the strings,
    /// the three DateTime? values), so reordering either signature would still compile while
    /// sending values to the wrong slot. The nullable times and pauseHours reach the data service
    /// as null when not given.
    /// </summary>
    protected override async Task<Result<ExtraRequestEntity>> InternalCreateExtraRequest(
        string departmentCode,
        string overtimeCodeKey,
        DateTime date,
        string shiftCodeKey,
        DateTime? fromTime,
        DateTime? toTime,
        DateTime? pauseFromTime,
        double? pauseHours,
        string shiftCategoryKey,
        string comment,
        double compandingHours,
        string projectKey,
        CancellationToken cancellationToken
    )
    {
        return
            await _DataService.CreateExtraRequest(
                departmentCode,
                overtimeCodeKey,
                date,
                shiftCodeKey,
                fromTime,
                toTime,
                pauseFromTime,
                pauseHours,
                shiftCategoryKey,
                comment,
                compandingHours,
                projectKey,
                cancellationToken
            );
    }

    /// <summary>
    /// Same forwarding as InternalCreateExtraRequest, with key first to identify the request being
    /// changed; the same care over argument order applies.
    /// </summary>
    protected override async Task<Result<ExtraRequestEntity>> InternalEditExtraRequest(
        string key,
        string departmentCode,
        string overtimeCodeKey,
        DateTime date,
        string shiftCodeKey,
        DateTime? fromTime,
        DateTime? toTime,
        DateTime? pauseFromTime,
        double? pauseHours,
        string shiftCategoryKey,
        string comment,
        double compandingHours,
        string projectKey,
        CancellationToken cancellationToken
    )
    {
        return
            await _DataService.EditExtraRequest(
                key,
                departmentCode,
                overtimeCodeKey,
                date,
                shiftCodeKey,
                fromTime,
                toTime,
                pauseFromTime,
                pauseHours,
                shiftCategoryKey,
                comment,
                compandingHours,
                projectKey,
                cancellationToken
            );
    }

    /// <summary>
    /// Projects are returned typed as ExtraOvertimeCodeEntity, the same entity type as overtime
    /// codes, and take the same department and overtime code arguments.
    /// </summary>
    protected override async Task<Result<IEnumerable<ExtraOvertimeCodeEntity>>> InternalGetExtraProjectsAsync(
        string departmentCode,
        string overtimeCodeKey,
        CancellationToken cancellationToken
    )
    {
        return await _DataService.GetExtraProjectsAsync(departmentCode, overtimeCodeKey, cancellationToken);
    }

    /// <summary>
    /// Looks up a single request by key, forwarding the cancellation token like every other
    /// override.
    /// </summary>
    protected override async Task<Result<ExtraRequestEntity>> InternalGetExtraRequestAsync(string key, CancellationToken cancellationToken)
    {
        return await _DataService.GetExtraRequestAsync(key, cancellationToken);
    }
}
