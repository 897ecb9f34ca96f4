/*
 * Calendar view model for a planned callout. It exposes the department code of its parent shift,
 * is named with the localized callout term, and has priority 2, the same as requests and higher
 * than the base's 1.
 */
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.Resources;

namespace LanreRix.UI.Pages.Common.Models
{
    public sealed class PlannedCalloutEventViewModel : EventViewModelBase<PlannedCalloutEventModelBase>
    {
        public PlannedCalloutEventViewModel(IOwnerContext ownerContext, PlannedCalloutEventModelBase model, DateTime? displayDate = null)
            : base(ownerContext, model, displayDate)
        {
        }

        public string ParentShiftDepartmentCode => EventModel.ParentShiftDepartmentCode;

        public override int Priority => 2;

        public override string EventTypeDescription => AppLocalization.Term_Callout;
    }
}
