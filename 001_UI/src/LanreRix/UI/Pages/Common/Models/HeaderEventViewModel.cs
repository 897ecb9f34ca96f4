/*
 * A calendar entry with no event behind it, built from a date and a title only. Every display
 * value is a constant or comes from the date, and UpdateEventModel does nothing.
 */
using System.Collections.Generic;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Factories;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.Constants;
using LanreRix.UI.BaseClasses.ComponentModel;
using Color = Microsoft.Maui.Graphics.Color;

namespace LanreRix.UI.Pages.Common.Models
{
    /// <summary>
    ///     A section header in the calendar (a month in the list view, the shifts or tasks of the day in the day view).
    /// </summary>
    public class HeaderEventViewModel : AppViewModelBase, IEventViewModel
    {
        public HeaderEventViewModel(IOwnerContext ownerContext, DateTime date, string title)
            : base(ownerContext)
        {
            DisplayDate = date;
            Title = title ?? string.Empty;
            // The key is the date as yyyyMMdd, a colon and the title, tagged with the runtime type
            // name. So an EmptyTodayViewModel never shares a key with a plain header of the same
            // date and title.
            UniqueKey = new UniqueKey($"{date:yyyyMMdd}:{Title}", GetType().Name);
        }

        public UniqueKey UniqueKey { get; }
        public IList<string> ParentKeys { get; } = new List<string>();
        public string Title { get; }
        public string Location => string.Empty;
        public DateTime DisplayDate { get; }
        public DateTime Start => DisplayDate;
        public DateTime End => DisplayDate;
        public bool IsAllDayEvent => true;
        /// <summary>
        /// Today's header is not past; only earlier days are.
        /// </summary>
        public bool IsInThePast => DisplayDate < DateTime.Today;
        public bool IsRedDate => false;
        public bool HasDetails => false;
        /// <summary>
        /// Lower than the default of 1 for event view models and the 0 for holidays.
        /// </summary>
        public int Priority => -1;
        public string PeriodDescription => string.Empty;
        public bool HasPeriodDescription => false;
        public string EventTypeIconFilename => string.Empty;
        public string EventTypeDescription => string.Empty;
        public Color CalendarStatusColor => GalbemexColors.White;
        public string StartWeekDayName => DisplayDate.ToString("ddd");
        public int StartDayNumber => DisplayDate.Day;
        public string TimePeriodDisplayText => string.Empty;
        public bool IsTimePeriodDisplayTextVisible => false;
        public string EventStatusIconFilename => string.Empty;
        /// <summary>
        /// Headers carry no event model. This returns null, so Model must not be read for a header.
        /// </summary>
        public EventModelBase Model => null!;
        public bool HasShiftRemark => false;

        public void UpdateEventModel<T>(T eventModel) where T : EventModelBase
        {
        }
    }
}
