/*
 * Runs the absence workflow against the demo absence data service. Each AbsenceServiceBase hook is
 * a direct call to the matching data-service method with every argument passed through unchanged.
 * The base class receives the code-group, code, department and request model factories plus the
 * event date-time factory. The child model factory stays here, because only the children lookup,
 * which this class adds itself, uses it. Both availability checks return true without touching the
 * data service.
 */
using LanguageExt.Common;

using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Resources.Absence.DataServices.Demo;
using Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities;
using Galbemex.Wfm.LanreRix.Logic.Common.Factories;
using Galbemex.Wfm.LanreRix.Logic.Absence.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Absence.Demo;

internal sealed class AbsenceService
    :
        AbsenceServiceBase<AbsenceCodeGroupEntity, AbsenceCodeEntity, AbsenceRequestEntity>,
        IAbsenceService
{
    private readonly IAbsenceDataService _DataService;
    private readonly IModelFactory<ChildEntity, ChildModel> _ChildModelFactory;

    public AbsenceService(
        IAbsenceDataService dataService,
        IModelFactory<AbsenceCodeGroupEntity, AbsenceCodeGroupModel> absenceCodeGroupModelFactory,
        IModelFactory<AbsenceCodeEntity, AbsenceCodeModel> absenceCodeModelFactory,
        IModelFactory<SelfServiceDepartment, AbsenceDepartmentModel> absenceDepartmentModelFactory,
        IModelFactory<AbsenceRequestEntity, AbsenceRequestModel> absenceRequestModelFactory,
        IModelFactory<ChildEntity, ChildModel> childModelFactory,
        IEventDateTimeFactory eventDateTimeFactory
    )
        : base(
            absenceCodeGroupModelFactory,
            absenceCodeModelFactory,
            absenceDepartmentModelFactory,
            absenceRequestModelFactory,
            eventDateTimeFactory
        )
    {
        _DataService = dataService ?? throw new ArgumentNullException(nameof(dataService));
        _ChildModelFactory = childModelFactory ?? throw new ArgumentNullException(nameof(childModelFactory));
    }

    protected override Task<Result<IEnumerable<AbsenceCodeGroupEntity>>> InternalGetAbsenceCodeGroupsAsync(
        CancellationToken cancellationToken
    )
        => _DataService.GetAbsenceCodeGroupsAsync(cancellationToken);

    protected override Task<Result<IEnumerable<AbsenceCodeEntity>>> InternalGetAbsenceCodesAsync(
        string departmentCode,
        CancellationToken cancellationToken
    )
        => _DataService.GetAbsenceCodesAsync(departmentCode, cancellationToken);

    protected override Task<Result<IEnumerable<SelfServiceDepartment>>> InternalGetAbsenceDepartmentsAsync(
        CancellationToken cancellationToken
    )
        => _DataService.GetAbsenceDepartmentsAsync(cancellationToken);

    /// <summary>
    /// This is the range query. fromDate, toDate and the optional count go to the data service as
    /// given, with no clamping or defaults applied here.
    /// </summary>
    protected override Task<Result<IEnumerable<AbsenceRequestEntity>>> InternalGetAbsenceRequestsAsync(
        DateTime fromDate,
        DateTime toDate,
        int? count,
        CancellationToken cancellationToken
    )
        => _DataService.GetAbsenceRequestsAsync(fromDate, toDate, count, cancellationToken);

    /// <summary>
    /// This overload looks up a request by key. It returns a single request, taken from the data
    /// service's GetAbsenceRequestAsync.
    /// </summary>
    protected override Task<Result<AbsenceRequestEntity>> InternalGetAbsenceRequestsAsync(
        string absenceRequestKey,
        CancellationToken cancellationToken
    )
        => _DataService.GetAbsenceRequestAsync(absenceRequestKey, cancellationToken);

    /// <summary>
    /// Create takes numberOfAbsenceDays, which update does not. The day count is forwarded without
    /// being checked against start and end.
    /// </summary>
    protected override Task<Result<AbsenceRequestEntity>> InternalCreateAbsenceRequestAsync(
        EventDateTime start,
        EventDateTime end,
        int numberOfAbsenceDays,
        string absenceCodeCode,
        string departmentCode,
        string? shiftKey,
        string? comment,
        string? childKey,
        IEnumerable<AbsencePropertyValueEntity> absenceProperties,
        CancellationToken cancellationToken
    )
        => _DataService.CreateAbsenceRequestAsync(
            start,
            end,
            numberOfAbsenceDays,
            absenceCodeCode,
            departmentCode,
            shiftKey,
            comment,
            childKey,
            absenceProperties,
            cancellationToken
        );

    /// <summary>
    /// Update identifies the request by selfServiceKey. The nullable shift key, comment and child
    /// key are forwarded even when they are null.
    /// </summary>
    protected override Task<Result<AbsenceRequestEntity>> InternalUpdateAbsenceRequestAsync(
        string selfServiceKey,
        EventDateTime start,
        EventDateTime end,
        string absenceCodeCode,
        string departmentCode,
        string? shiftKey,
        string? comment,
        string? childKey,
        IEnumerable<AbsencePropertyValueEntity> absenceProperties,
        CancellationToken cancellationToken
    )
        => _DataService.UpdateAbsenceRequestAsync(
            selfServiceKey,
            start,
            end,
            absenceCodeCode,
            departmentCode,
            shiftKey,
            comment,
            childKey,
            absenceProperties,
            cancellationToken
        );

    /// <summary>
    /// The data service's Result&lt;bool&gt; is returned to the base unchanged, with no
    /// interpretation here.
    /// </summary>
    protected override Task<Result<bool>> InternalDeleteAbsenceRequestAsync(
        string absenceRequestKey,
        CancellationToken cancellationToken
    )
        => _DataService.DeleteAbsenceRequestAsync(absenceRequestKey, cancellationToken);

    /// <summary>
    /// Children are outside the base flow, so this method fetches them itself. It maps them through
    /// the child model factory, passed as a method group. An empty array, rather than null, is the
    /// fallback argument handed to HandleResult.
    /// </summary>
    public async Task<IEnumerable<ChildModel>> GetChildrenAsync(CancellationToken cancellationToken)
    {
        Result<IEnumerable<ChildEntity>> result = await _DataService.GetChildrenAsync(cancellationToken);

        return HandleResult<IEnumerable<ChildEntity>, IEnumerable<ChildModel>>(
            result,
            _ChildModelFactory.CreateModels,
            Array.Empty<ChildModel>()
        );
    }

    /// <summary>
    /// This is fixed to true, with no data-service call, so the answer never depends on the demo
    /// data.
    /// </summary>
    public Task<bool> IsAbsencePropertiesAvailable(CancellationToken cancellationToken)
        => Task.FromResult(true);

    /// <summary>
    /// This is also fixed to true without a data-service call.
    /// </summary>
    public Task<bool> IsAbsenceRequestAvailable(CancellationToken cancellationToken)
        => Task.FromResult(true);
}
