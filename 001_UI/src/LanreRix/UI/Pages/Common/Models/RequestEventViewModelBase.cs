using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.Pages.Common.Models
{
    /// <summary>
    ///     A request event of the calendar (absence, extra, callout): its status, comments and status icon.
    /// </summary>
    public abstract class RequestEventViewModelBase<TModel> : EventViewModelBase<TModel>, IRequestViewModel
        where TModel : RequestEventModel
    {
        protected RequestEventViewModelBase(IOwnerContext ownerContext, TModel model, DateTime? displayDate)
            : base(ownerContext, model, displayDate)
        {
        }

        public RequestStatus RequestStatus => EventModel.RequestStatus;

        public string? RequestComment => EventModel.RequestComment;

        public string? RequestProcessorComment => EventModel.RequestProcessorComment;

        public string? RequestProcessedBy => EventModel.RequestProcessedBy;

        public DateTime? RequestLastProcessed => EventModel.RequestLastProcessed;

        /// <summary>
        ///     An approved request shows in the calendar as what it planned; the others show as requests.
        /// </summary>
        public bool IsActive => RequestStatus != RequestStatus.Approved;

        /// <summary>
        /// Requests share priority 2 with callouts.
        /// </summary>
        public override int Priority => 2;

        /// <summary>
        /// Unprocessed and returned requests have their own icons. Any other status falls to the
        /// approved icon.
        /// </summary>
        public override string EventStatusIconFilename => RequestStatus switch
        {
            RequestStatus.Unprocessed => "symb_request_pending_12px.png",
            RequestStatus.Returned => "symb_request_returned_12px.png",
            _ => "symb_request_approved_12px.png"
        };
    }
}
