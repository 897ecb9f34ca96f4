/*
 * Fits the V2.1 callouts data service into CalloutsServiceBase and is the first of these services
 * to pass reasonCodeKey through on create and edit and to load reason codes from the data service.
 * shiftCategoryKey is still accepted and not forwarded. Shift categories come back empty and
 * default values as a new empty entity. Create does not adjust the end time, so the entity is
 * returned exactly as the data service gives it. A reason code is always reported as required.
 */
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Resources.Callouts.DataServices.V2._1;
using Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V2;
using Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V2._1;
using Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V3;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;
using CalloutEntity = Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V2._1.CalloutEntity;

namespace Galbemex.Wfm.LanreRix.Logic.Callouts.V2._1
{
    internal sealed class CalloutsService : CalloutsServiceBase<CalloutEntity>, ICalloutsService
    {
        /// <summary>
        /// The V2.1 data service used by every hook except shift categories, default values and the
        /// required flag.
        /// </summary>
        private readonly ICalloutsDataService _CalloutsDataService;

        public CalloutsService(ICalloutsDataService calloutsDataService, IModelFactory<CalloutEntity, CalloutRequestEventModelBase> calloutModelFactory)
            : base(calloutModelFactory)
        {
            _CalloutsDataService = calloutsDataService ?? throw new ArgumentNullException(nameof(calloutsDataService));
        }

        protected override Task<Result<CalloutEntity>> InternalGetCalloutRequest(string selfServiceKey, CancellationToken cancellationToken)
        {
            return _CalloutsDataService.GetCalloutRequestAsync(selfServiceKey, cancellationToken);
        }

        protected override Task<Result<CalloutEntity>> InternalCreateCalloutRequest(string departmentCode, string dayDataKey, DateTime fromTime, DateTime toTime, string comment, CancellationToken cancellationToken, string? reasonCodeKey = null, string? shiftCategoryKey = null)
        {
            // reasonCodeKey is forwarded; it may be null because of its default. No end time
            // correction follows.
            return _CalloutsDataService.CreateCalloutRequestAsync(departmentCode, dayDataKey, fromTime, toTime, comment, reasonCodeKey, cancellationToken);
        }

        protected override Task<Result<CalloutEntity>> InternalEditCalloutRequest(string selfServiceKey, string departmentCode, string dayDataKey, DateTime fromTime, DateTime toTime, string comment, CancellationToken cancellationToken, string? reasonCodeKey = null, string? shiftCategoryKey = null)
        {
            // As with create, reasonCodeKey is forwarded and shiftCategoryKey is left out.
            return _CalloutsDataService.EditCalloutRequestAsync(selfServiceKey, departmentCode, dayDataKey, fromTime, toTime, comment, reasonCodeKey, cancellationToken);
        }

        protected override Task<Result<string>> InternalDeleteCalloutRequest(string selfServiceId, CancellationToken cancellationToken)
        {
            return _CalloutsDataService.DeleteCalloutRequest(selfServiceId, cancellationToken);
        }

        protected override Task<Result<IEnumerable<ReasonCodeEntity>>> InternalGetReasonCodes(string departmentCode, string reasonCodeKey, CancellationToken cancellationToken)
        {
            // Both the department code and the reason code key go to the data service, which
            // returns the list together with any failure.
            return _CalloutsDataService.GetReasonCodesAsync(departmentCode, reasonCodeKey, cancellationToken);
        }

        protected override async Task<Result<IEnumerable<ShiftCategoryEntity>>> InternalGetShiftCategories(string departmentCode, CancellationToken cancellationToken)
        {
            // Empty, with no data service call. The List is converted implicitly into a successful
            // Result.
            return await Task.FromResult(new List<ShiftCategoryEntity>());
        }

        protected override async Task<Result<CalloutDefaultValuesEntity>> InternalGetDefaultValues(CancellationToken cancellationToken)
        {
            // A new default values entity is implicitly wrapped as a success, so no default keys
            // come from the data service.
            return await Task.FromResult(new CalloutDefaultValuesEntity());
        }

        protected override Task<Result<bool>> InternalIsReasonCodeRequired(CancellationToken cancellationToken)
        {
            // A fixed true, which callers can use to insist on a reason code when creating or
            // editing.
            return Task.FromResult(new Result<bool>(true));
        }
    }
}
