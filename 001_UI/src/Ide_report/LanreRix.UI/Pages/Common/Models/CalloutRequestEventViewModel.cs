using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.Resources;

namespace LanreRix.UI.Pages.Common.Models
{
    public sealed class CalloutRequestEventViewModel : EventViewModelBase<CalloutRequestEventModelBase>
    {
        public CalloutRequestEventViewModel(IOwnerContext ownerContext, CalloutRequestEventModelBase model, DateTime? displayDate = null)
            : base(ownerContext, model, displayDate)
        {
        }

        public RequestStatus RequestStatus => EventModel.RequestStatus;

        public string? RequestComment => EventModel.RequestComment;

        public string? RequestProcessorComment => EventModel.RequestProcessorComment;

        /// <summary>
        ///     An approved request shows in the calendar as what it planned; the others show as requests.
        /// </summary>
        public bool IsActive => RequestStatus != RequestStatus.Approved;

        public override int Priority => 2;

        public override string EventStatusIconFilename => RequestStatus switch
        {
            RequestStatus.Unprocessed => "symb_request_pending_12px.png",
            RequestStatus.Returned => "symb_request_returned_12px.png",
            _ => "symb_request_approved_12px.png"
        };

        public override string EventTypeDescription => AppLocalization.Term_Callout;
    }
}
