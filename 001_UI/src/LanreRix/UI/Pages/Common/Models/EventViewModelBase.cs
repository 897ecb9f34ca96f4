/*
 * Holds one event model and the date it is shown on, and derives the calendar's display values
 * from them. Subclasses override the virtual members to change title, priority, colour, icons and
 * descriptions. UpdateEventModel can swap the model later, but the display date stays fixed.
 */
using System.Collections.Generic;
using System.Globalization;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Factories;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.Constants;
using LanreRix.UI.BaseClasses.ComponentModel;
using Color = Microsoft.Maui.Graphics.Color;

namespace LanreRix.UI.Pages.Common.Models
{
    /// <summary>
    ///     Base of the calendar's event view models: one event model, shown on one date of the calendar.
    /// </summary>
    public abstract class EventViewModelBase<TModel> : AppViewModelBase, IEventViewModel
        where TModel : EventModelBase
    {
        /// <summary>
        /// Stored through Property under the name Model; EventModel and Model both read it.
        /// </summary>
        private readonly IProperty<TModel> _Model;

        protected EventViewModelBase(IOwnerContext ownerContext, TModel model, DateTime? displayDate = null)
            : base(ownerContext)
        {
            if (model is null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            _Model = Property("Model", model);
            // Without a display date the event shows on its start day. The time part is dropped
            // either way, so comparisons by day work.
            DisplayDate = (displayDate ?? model.Start).Date;
        }

        public TModel EventModel => _Model.Value;

        public EventModelBase Model => _Model.Value;

        public UniqueKey UniqueKey => EventModel.Key;

        public IList<string> ParentKeys => EventModel.ParentKeys.Select(p => p.Key).ToList();

        public virtual string Title => EventModel.Title;

        public virtual string Location => EventModel.Location;

        public DateTime DisplayDate { get; }

        public DateTime Start => EventModel.Start;

        public DateTime End => EventModel.End;

        public bool IsAllDayEvent => EventModel.IsAllDayEvent;

        /// <summary>
        /// Compares the end with the local clock, so an event that is still running does not count
        /// as past.
        /// </summary>
        public bool IsInThePast => End < DateTime.Now;

        /// <summary>
        /// Judged by the shown day, not by the event start; holidays override this to always true.
        /// </summary>
        public virtual bool IsRedDate => DisplayDate.DayOfWeek == DayOfWeek.Sunday;

        public virtual bool HasDetails => true;

        public virtual int Priority => 1;

        public virtual string PeriodDescription => string.Empty;

        public bool HasPeriodDescription => !string.IsNullOrEmpty(PeriodDescription);

        public virtual string EventTypeIconFilename => string.Empty;

        public virtual string EventTypeDescription => string.Empty;

        public virtual Color CalendarStatusColor => GalbemexColors.GalbemexOceanBlue;

        public string StartWeekDayName => DisplayDate.ToString("ddd", CultureInfo.CurrentCulture);

        public int StartDayNumber => DisplayDate.Day;

        /// <summary>
        /// Gives text such as "08:00 - 16:30"; all-day events show no time.
        /// </summary>
        public virtual string TimePeriodDisplayText => IsAllDayEvent ? string.Empty : $"{Start:HH:mm} - {End:HH:mm}";

        /// <summary>
        /// Hidden when a period description is shown instead, or when there is no time text.
        /// </summary>
        public bool IsTimePeriodDisplayTextVisible => !HasPeriodDescription && !string.IsNullOrEmpty(TimePeriodDisplayText);

        public virtual string EventStatusIconFilename => string.Empty;

        public virtual bool HasShiftRemark => false;

        public void UpdateEventModel<T>(T eventModel) where T : EventModelBase
        {
            // A model of another type is ignored without error.
            if (eventModel is TModel model)
            {
                _Model.Value = model;
            }
        }
    }
}
