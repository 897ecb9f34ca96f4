/*
 * Fits the V1 callouts data service into the shared CalloutsServiceBase by overriding its Internal
 * hooks, and hands the model factory on to the base constructor. The V1 data service takes numeric
 * ids, so the string keys for day data and self-service are turned into integers before create and
 * edit. Reading and deleting pass the string key through unchanged. Reason codes, shift
 * categories, default values and whether a reason code is required are not read from the data
 * service here: they are fixed answers. reasonCodeKey and shiftCategoryKey are accepted by create
 * and edit but never passed on.
 */
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Resources.Callouts.DataServices.V1;
using Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V1;
using Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V2._1;
using Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V3;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;
using CalloutEntity = Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V1.CalloutEntity;

namespace Galbemex.Wfm.LanreRix.Logic.Callouts.V1
{
    internal sealed class CalloutsService : CalloutsServiceBase<CalloutEntity>, ICalloutsService
    {
        /// <summary>
        /// The V1 data service that create, read, edit and delete forward to. It is set once in the
        /// constructor and is never null afterwards.
        /// </summary>
        private readonly ICalloutsDataService _CalloutsDataService;

        public CalloutsService(ICalloutsDataService calloutsDataService, IModelFactory<CalloutEntity, CalloutRequestEventModelBase> calloutModelFactory)
            : base(calloutModelFactory)
        {
            _CalloutsDataService = calloutsDataService ?? throw new ArgumentNullException(nameof(calloutsDataService));
        }

        protected override Task<Result<CalloutEntity>> InternalGetCalloutRequest(string selfServiceKey, CancellationToken cancellationToken)
        {
            return _CalloutsDataService.GetCalloutRequest(selfServiceKey, cancellationToken);
        }

        protected override async Task<Result<CalloutEntity>> InternalCreateCalloutRequest(string departmentCode, string dayDataKey, DateTime fromTime, DateTime toTime, string comment, CancellationToken cancellationToken, string? reasonCodeKey = null, string? shiftCategoryKey = null)
        {
            // Convert.ToInt32 turns "42" into 42 and a null string into 0. Non-numeric text throws
            // FormatException, and a number beyond the Int32 range throws OverflowException,
            // instead of returning a failed Result.
            var number = Convert.ToInt32(dayDataKey);
            var result = await _CalloutsDataService.CreateCalloutRequest(departmentCode, number, fromTime, toTime, comment, cancellationToken);
            // The lambda receives the created entity. When its End.DateTime differs from the
            // requested toTime, it is overwritten. For example, a stored end of 16:59 with a
            // requested 17:00 becomes 17:00, so the returned entity ends where the caller asked.
            return HandleResult(result, value =>
            {
                if (value.End.DateTime != toTime)
                {
                    value.End.DateTime = toTime;
                }

                return value;
            });
        }

        protected override Task<Result<CalloutEntity>> InternalEditCalloutRequest(string selfServiceKey, string departmentCode, string dayDataKey, DateTime fromTime, DateTime toTime, string comment, CancellationToken cancellationToken, string? reasonCodeKey = null, string? shiftCategoryKey = null)
        {
            // Both keys are converted first, so a bad value in either one throws before the data
            // service is called.
            var selfServiceId = Convert.ToInt32(selfServiceKey);
            var dayDataId = Convert.ToInt32(dayDataKey);

            return _CalloutsDataService.EditCalloutRequest(selfServiceId, departmentCode, dayDataId, fromTime, toTime, comment, cancellationToken);
        }

        protected override Task<Result<string>> InternalDeleteCalloutRequest(string selfServiceId, CancellationToken cancellationToken)
        {
            // The key stays a string here even though create and edit use integers.
            return _CalloutsDataService.DeleteCalloutRequest(selfServiceId, cancellationToken);
        }

        /// <summary>
        /// Completes at once with a successful, empty result. The data service is not consulted,
        /// and departmentCode and reasonCodeKey are unused.
        /// </summary>
        protected override Task<Result<IEnumerable<ReasonCodeEntity>>> InternalGetReasonCodes(string departmentCode, string reasonCodeKey, CancellationToken cancellationToken)
        {
            return Task.FromResult(new Result<IEnumerable<ReasonCodeEntity>>(Array.Empty<ReasonCodeEntity>()));
        }

        protected override Task<Result<IEnumerable<ShiftCategoryEntity>>> InternalGetShiftCategories(string departmentCode, CancellationToken cancellationToken)
        {
            return Task.FromResult(new Result<IEnumerable<ShiftCategoryEntity>>(Array.Empty<ShiftCategoryEntity>()));
        }

        /// <summary>
        /// Returns a freshly constructed default values entity, carrying whatever its constructor
        /// sets.
        /// </summary>
        protected override Task<Result<CalloutDefaultValuesEntity>> InternalGetDefaultValues(CancellationToken cancellationToken)
        {
            return Task.FromResult(new Result<CalloutDefaultValuesEntity>(new CalloutDefaultValuesEntity()));
        }

        /// <summary>
        /// A fixed false, so callers of this version are not told that a reason code is needed.
        /// </summary>
        protected override Task<Result<bool>> InternalIsReasonCodeRequired(CancellationToken cancellationToken)
        {
            return Task.FromResult(new Result<bool>(false));
        }
    }
}
