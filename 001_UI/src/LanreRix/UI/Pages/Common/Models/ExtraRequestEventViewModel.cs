/*
 * Calendar view model for an extra request: it only sets the localized extra term as event type,
 * and leaves status, comments, icon and priority to the request base.
 */
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.Resources;

namespace LanreRix.UI.Pages.Common.Models
{
    public sealed class ExtraRequestEventViewModel : RequestEventViewModelBase<ExtraRequestEventModel>
    {
        public ExtraRequestEventViewModel(IOwnerContext ownerContext, ExtraRequestEventModel model, DateTime? displayDate = null)
            : base(ownerContext, model, displayDate)
        {
        }

        public override string EventTypeDescription => AppLocalization.Term_Extra;
    }
}
