/*
 * Offers one planned shift as a choice in the absence request's shift selection, taking its key,
 * times and label from the shift model. The label is the short date, the time range in 24-hour
 * form and the title, e.g. a date, then 07:30-15:00, then the shift's title.
 */
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.Pages.Absence.ViewModels
{
    /// <summary>
    ///     A planned shift that an hour absence can be registered on.
    /// </summary>
    public sealed class AbsenceRequestPlannedShiftViewModel : AbsenceRequestShiftSelectionViewModelBase
    {
        public AbsenceRequestPlannedShiftViewModel(IOwnerContext ownerContext, PlannedShiftEventModelBase shift) : base(ownerContext)
        {
            Shift = shift ?? throw new ArgumentNullException(nameof(shift));
        }

        public PlannedShiftEventModelBase Shift { get; }
        public override string? Key => Shift.Key.Key;
        public override string DisplayName => $"{Shift.Start:d} {Shift.Start:HH:mm}-{Shift.End:HH:mm} {Shift.Title}";
        public override DateTime Start => Shift.Start;
        public override DateTime End => Shift.End;
    }
}
