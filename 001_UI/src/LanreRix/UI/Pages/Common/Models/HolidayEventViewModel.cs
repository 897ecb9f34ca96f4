/*
 * Calendar view model for a holiday: it is always a red date, has no details, and has priority 0,
 * lower than the base default of 1.
 */
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.Pages.Common.Models
{
    public sealed class HolidayEventViewModel : EventViewModelBase<HolidayEventModelBase>
    {
        public HolidayEventViewModel(IOwnerContext ownerContext, HolidayEventModelBase model, DateTime? displayDate = null)
            : base(ownerContext, model, displayDate)
        {
        }

        public override bool IsRedDate => true;

        public override bool HasDetails => false;

        public override int Priority => 0;
    }
}
