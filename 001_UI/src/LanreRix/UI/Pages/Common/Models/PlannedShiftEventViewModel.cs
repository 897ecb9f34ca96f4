/*
 * Calendar view model for a planned shift. It passes on whether callouts and absence requests are
 * available, along with the department, shift category and comment, and is named with the
 * localized shift term.
 */
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.Resources;

namespace LanreRix.UI.Pages.Common.Models
{
    public sealed class PlannedShiftEventViewModel : EventViewModelBase<PlannedShiftEventModelBase>
    {
        public PlannedShiftEventViewModel(IOwnerContext ownerContext, PlannedShiftEventModelBase model, DateTime? displayDate = null)
            : base(ownerContext, model, displayDate)
        {
        }

        public bool IsCalloutAvailable => EventModel.IsCalloutAvailable;

        public bool IsAbsenceRequestAvailable => EventModel.IsAbsenceRequestAvailable;

        public string DepartmentCode => EventModel.DepartmentCode;

        public string DepartmentName => EventModel.DepartmentName;

        public string ShiftCategory => EventModel.ShiftCategory;

        public string Comment => EventModel.Comment;

        /// <summary>
        /// Only a comment with visible characters counts as a remark; a null, empty or
        /// whitespace-only comment gives false.
        /// </summary>
        public override bool HasShiftRemark => !string.IsNullOrWhiteSpace(EventModel.Comment);

        public override string EventTypeDescription => AppLocalization.Term_Shift;
    }
}
