/*
 * Serves available shifts in demo mode by forwarding each hook of AvailableShiftsServiceBase to
 * the demo data service. It uses the V3 entity type, the same one the V3.1 service uses. The
 * injected model factory goes to the base class. The overrides here only pass their arguments
 * through and return the data service's Result tasks unchanged, so failures arrive as Result
 * values and nothing is unwrapped or thrown here.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.DataServices.Demo;
using Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.Entities.V3;
using Galbemex.Wfm.LanreRix.Logic.AvailableShifts.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.AvailableShifts.Demo;

internal sealed class AvailableShiftsService : AvailableShiftsServiceBase<AvailableShiftEntity>, IAvailableShiftsService
{
    private readonly IAvailableShiftsDataService _DataService;

    /// <summary>
    /// Only the data service is null-checked in this constructor, and a null one throws
    /// ArgumentNullException. The modelFactory goes to the base class without a check here.
    /// </summary>
    public AvailableShiftsService(
        IAvailableShiftsDataService dataService,
        IModelFactory<AvailableShiftEntity, AvailableShiftEventModelBase> modelFactory)
        : base(modelFactory)
        => _DataService = dataService ?? throw new ArgumentNullException(nameof(dataService));

    protected override Task<LanguageExt.Common.Result<IEnumerable<AvailableShiftEntity>>> InternalGetEventsAsync(DateTime start, DateTime end, CancellationToken cancellationToken)
        => _DataService.GetAvailableShifts(start, end, cancellationToken);

    protected override Task<LanguageExt.Common.Result<AvailableShiftEntity>> InternalGetYesPleaseAsync(string shiftKey, CancellationToken cancellationToken)
        => _DataService.GetYesPleaseAsync(shiftKey, cancellationToken);

    protected override Task<LanguageExt.Common.Result<AvailableShiftEntity>> InternalDeleteEventAsync(string shiftKey, CancellationToken cancellationToken)
        => _DataService.DeleteYesPlease(shiftKey, cancellationToken);

    /// <summary>
    /// Setting an event maps to confirming a yes-please with its comment. Updating maps to
    /// UpdateYesPlease with the same two arguments.
    /// </summary>
    protected override Task<LanguageExt.Common.Result<AvailableShiftEntity>> InternalSetEventAsync(string shiftId, string yesPleaseComment, CancellationToken cancellationToken)
        => _DataService.ConfirmYesPlease(shiftId, yesPleaseComment, cancellationToken);

    protected override Task<LanguageExt.Common.Result<AvailableShiftEntity>> InternalUpdateEventAsync(string shiftId, string yesPleaseComment, CancellationToken cancellationToken)
        => _DataService.UpdateYesPlease(shiftId, yesPleaseComment, cancellationToken);
}
