/*
 * Presents one absence event's details to a detail page by reading them from the event view model
 * passed to the constructor. Each public property returns the value of a Computed wrapper named
 * after it, built from a lambda over that event. Subclasses supply only the absence group type and
 * its icon.
 */
using System;
using LanreRix.UI.BaseClasses.ComponentModel;
using LanreRix.UI.Pages.Common.Models;
using Galbemex.Wfm.LanreRix.Core.Intervals;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Enums;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.Pages.Absence.ViewModels
{
    public abstract class AbsenceDetailViewModelBase : AppPageViewModel
    {
        private readonly IReadableProperty<string> _Title;
        private readonly IReadableProperty<bool> _IsAllDayEvent;
        private readonly IReadableProperty<TimeSpan> _FromTime;
        private readonly IReadableProperty<TimeSpan> _ToTime;
        private readonly IReadableProperty<Interval<DateTime>> _AbsenceInterval;
        private readonly IReadableProperty<string> _Location;
        
        /// <summary>
        /// A null event view model throws ArgumentNullException before any wrapper is created.
        /// </summary>
        protected AbsenceDetailViewModelBase(IOwnerContext ownerContext, IEventViewModel eventViewModel) : base(ownerContext)
        {
            if (eventViewModel == null)
            {
                throw new ArgumentNullException(nameof(eventViewModel));
            }

            _Title = Computed("Title", () => eventViewModel.Title);
            // TimeOfDay drops the date: a start at 09:30 on any day gives FromTime 09:30, so a
            // multi-day absence shows no day span here.
            _FromTime = Computed("FromTime", () => eventViewModel.Start.TimeOfDay);
            _ToTime = Computed("ToTime", () => eventViewModel.End.TimeOfDay);
            _IsAllDayEvent = Computed("IsAllDayEvent", () => eventViewModel.IsAllDayEvent);
            // Unlike FromTime and ToTime, the interval keeps the full Start and End, dates
            // included.
            _AbsenceInterval = Computed("AbsenceInterval", () => new Interval<DateTime>(eventViewModel.Start, eventViewModel.End));
            _Location = Computed("Location", () => eventViewModel.Location);
        }
        
        public bool IsAllDayEvent => _IsAllDayEvent.Value;

        public string Title => _Title.Value;

        public TimeSpan FromTime => _FromTime.Value;

        public TimeSpan ToTime => _ToTime.Value;

        public Interval<DateTime> AbsenceInterval => _AbsenceInterval.Value;

        public string Location => _Location.Value;

        /// <summary>
        /// Each subclass decides its group type and the matching 80px icon.
        /// </summary>
        public abstract AbsenceGroupType AbsenceGroupType { get; }
        public abstract string AbsenceGroupType80PxIcon { get; }
        
    }
}
