/*
 * Demo implementation of the callout operations. Each Internal* hook that CalloutsServiceBase
 * calls is forwarded to the demo ICalloutsDataService. The results are LanguageExt Result values,
 * and the base turns them into calendar models with the model factory passed to its constructor.
 * Create and edit reorder their arguments for the data service: reasonCodeKey and shiftCategoryKey
 * move ahead of the cancellation token. The reason-code requirement is the only hook that does not
 * reach the data service; it answers true straight away.
 */
using ReasonCodeEntity = Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V2._1.ReasonCodeEntity;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Factories;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;
using LanguageExt;
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Resources.Callouts.DataServices.Demo;
using Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V3;

namespace Galbemex.Wfm.LanreRix.Logic.Callouts.Demo
{
    internal sealed class CalloutsService : CalloutsServiceBase<CalloutEntity>,
        ICalloutsService
    {
        /// <summary>
        /// Single source for every demo callout read and write; the constructor rejects null.
        /// </summary>
        private readonly ICalloutsDataService _DataService;
        
        public CalloutsService(ICalloutsDataService dataService, IModelFactory<CalloutEntity, CalloutRequestEventModelBase> calloutModelFactory) : base(calloutModelFactory)
        {
            _DataService = dataService ?? throw new ArgumentNullException(nameof(dataService));
        }

        protected override Task<Result<CalloutEntity>> InternalGetCalloutRequest(string selfServiceKey, CancellationToken cancellationToken)
        {
            return _DataService.GetCalloutRequest(selfServiceKey, cancellationToken);
        }

        /// <summary>
        /// Optional keys default to null and are passed through unchanged, so a missing reason code
        /// or shift category reaches the data service as null.
        /// </summary>
        protected override Task<Result<CalloutEntity>> InternalCreateCalloutRequest(string departmentCode, string dayDataKey, DateTime fromTime, DateTime toTime,
            string comment, CancellationToken cancellationToken, string reasonCodeKey = null, string shiftCategoryKey = null)
        {
            return _DataService.CreateCalloutRequest(departmentCode, dayDataKey, fromTime, toTime, comment,
                reasonCodeKey, shiftCategoryKey, cancellationToken);
        }

        /// <summary>
        /// Same argument reordering as create, with the request's selfServiceKey passed first to
        /// pick the callout being edited.
        /// </summary>
        protected override Task<Result<CalloutEntity>> InternalEditCalloutRequest(string selfServiceKey, string departmentCode, string dayDataKey,
            DateTime fromTime, DateTime toTime,
            string comment, CancellationToken cancellationToken, string reasonCodeKey = null, string shiftCategoryKey = null)
        {
            return _DataService.EditCalloutRequest(selfServiceKey, departmentCode, dayDataKey, fromTime,
                toTime, comment, reasonCodeKey, shiftCategoryKey, cancellationToken);
        }

        /// <summary>
        /// The result is a string; DeleteCalloutRequestDomainModel parses it as a bool to decide
        /// success.
        /// </summary>
        protected override Task<Result<string>> InternalDeleteCalloutRequest(string selfServiceId, CancellationToken cancellationToken)
        {
            return _DataService.DeleteCalloutRequest(selfServiceId, cancellationToken);
        }

        protected override Task<Result<IEnumerable<ReasonCodeEntity>>> InternalGetReasonCodes(string departmentCode,
            string reasonCodeKey, CancellationToken cancellationToken)
        {
            return _DataService.GetReasonCodes(departmentCode, reasonCodeKey, cancellationToken);
        }

        protected override Task<Result<CalloutDefaultValuesEntity>> InternalGetDefaultValues(CancellationToken cancellationToken)
        {
            return _DataService.GetDefaultValues(cancellationToken);
        }

        protected override Task<Result<IEnumerable<ShiftCategoryEntity>>> InternalGetShiftCategories(string departmentCode, CancellationToken cancellationToken)
        {
            return _DataService.GetShiftCategories(departmentCode, cancellationToken);
        }

        /// <summary>
        /// In demo mode a reason code is reported as required for every request, with no call to
        /// the data service.
        /// </summary>
        protected override Task<Result<bool>> InternalIsReasonCodeRequired(CancellationToken cancellationToken)
        {
            // The value is already known, so Task.FromResult returns an already-completed task
            // wrapping a successful Result of true.
            return Task.FromResult(new Result<bool>(true));
        }
    }
}
