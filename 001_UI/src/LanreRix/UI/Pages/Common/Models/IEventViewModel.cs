/*
 * Read-only contract for a calendar event as the UI shows it, covering identity, timing, display
 * text, icons, status color and flags, plus a method that swaps in a new underlying event model.
 */
using System.Collections.Generic;

using Galbemex.Wfm.LanreRix.Logic.Calendar.Factories;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;

using Color = Microsoft.Maui.Graphics.Color;

namespace LanreRix.UI.Pages.Common.Models
{
    public interface IEventViewModel
    {
        UniqueKey UniqueKey { get; }

        IList<string> ParentKeys { get; }

        string Title { get; }

        string Location { get; }

        DateTime DisplayDate { get; }

        DateTime Start { get; }

        DateTime End { get; }

        bool IsAllDayEvent { get; }

        bool IsInThePast { get; }

        bool IsRedDate { get; }

        bool HasDetails { get; }
        
        int Priority { get; }

        string PeriodDescription { get; }

        bool HasPeriodDescription { get; }

        string EventTypeIconFilename { get; }

        string EventTypeDescription { get; }

        Color CalendarStatusColor { get; }

        string StartWeekDayName { get; }

        int StartDayNumber { get; }

        string TimePeriodDisplayText { get; }

        bool IsTimePeriodDisplayTextVisible { get; }

        string EventStatusIconFilename { get; }

        /// <summary>
        /// The generic parameter accepts any EventModelBase subtype, so callers pass derived models
        /// without casting.
        /// </summary>
        void UpdateEventModel<T>(T eventModel) where T : EventModelBase;
        
        EventModelBase Model { get; }
        bool HasShiftRemark { get; }
    }
}
