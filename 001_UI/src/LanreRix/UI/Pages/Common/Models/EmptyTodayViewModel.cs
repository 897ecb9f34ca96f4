using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.Resources;

namespace LanreRix.UI.Pages.Common.Models
{
    /// <summary>
    ///     Stands for today in the list view when today has no events, so that the list can show and scroll to today.
    /// </summary>
    public sealed class EmptyTodayViewModel : HeaderEventViewModel
    {
        /// <summary>
        /// DateTime.Today is read at construction, so an instance made before midnight keeps the
        /// earlier day.
        /// </summary>
        public EmptyTodayViewModel(IOwnerContext ownerContext)
            : base(ownerContext, DateTime.Today, AppLocalization.CalendarPage_NoShifts)
        {
        }
    }
}
