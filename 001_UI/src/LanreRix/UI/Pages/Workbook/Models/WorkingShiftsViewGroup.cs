using System;
using System.Collections.Generic;
using LanreRix.UI.Pages.Workbook.ViewModels;

namespace LanreRix.UI.Pages.Workbook.Models
{
    /// <summary>
    /// The working shifts of one day of the workbook.
    /// </summary>
    public sealed class WorkingShiftsViewGroup : List<WorkingShiftViewModel>
    {
        public WorkingShiftsViewGroup(DateTime groupTitle, IEnumerable<WorkingShiftViewModel> workingShifts)
            : base(workingShifts)
        {
            GroupTitle = groupTitle;
        }

        /// <summary>
        /// The day of the group.
        /// </summary>
        public DateTime GroupTitle { get; }

        public bool IsToday => GroupTitle.Date == DateTime.Today;

        public bool IsInPast => GroupTitle.Date < DateTime.Today;

        public bool IsRedDate => GroupTitle.DayOfWeek == DayOfWeek.Sunday;
    }
}
