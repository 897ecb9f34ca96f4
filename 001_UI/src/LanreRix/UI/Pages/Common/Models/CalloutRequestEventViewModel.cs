/*
 * Calendar view model for a callout request: it only sets the localized callout term as event
 * type, and leaves status, comments, icon and priority to the request base.
 */
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.Resources;

namespace LanreRix.UI.Pages.Common.Models
{
    public sealed class CalloutRequestEventViewModel : RequestEventViewModelBase<CalloutRequestEventModelBase>
    {
        public CalloutRequestEventViewModel(IOwnerContext ownerContext, CalloutRequestEventModelBase model, DateTime? displayDate = null)
            : base(ownerContext, model, displayDate)
        {
        }

        public override string EventTypeDescription => AppLocalization.Term_Callout;
    }
}
