/*
 * Common shape of the choices in the absence request's shift selection: a key sent with an hour
 * request, a label, and start and end times that fill the request's hours when the choice is
 * selected.
 */
using Galbemex.Wfm.Mvvm;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.Pages.Absence.ViewModels
{
    /// <summary>
    ///     A choice in the absence request's shift selection.
    /// </summary>
    public abstract class AbsenceRequestShiftSelectionViewModelBase : ViewModelBase
    {
        protected AbsenceRequestShiftSelectionViewModelBase(IOwnerContext ownerContext) : base(ownerContext)
        {
        }

        public abstract string? Key { get; }
        public abstract string DisplayName { get; }
        public abstract DateTime Start { get; }
        public abstract DateTime End { get; }

        /// <summary>
        /// Returns the label, so controls that show an item's text display it.
        /// </summary>
        public override string ToString() => DisplayName;
    }
}
