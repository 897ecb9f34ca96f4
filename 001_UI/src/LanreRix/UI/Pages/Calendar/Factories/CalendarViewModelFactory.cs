/*
 * Builds a calendar page's view model together with a private event store that the page works
 * through. Create resolves the services and makes a CalendarEvents, then hands the page the event
 * list, the visible interval and the maximum date, along with three delegates: one applies event
 * operations, one extends the interval forward and one reloads it. Every loaded event model passes
 * through the event view model factory, so an all-day event spanning several days appears once per
 * day.
 */
using System.Collections.Generic;
using System.Threading;
using Galbemex.Wfm.LanreRix.Core.Intervals;
using Galbemex.Wfm.LanreRix.Logic.AvailableShifts;
using Galbemex.Wfm.LanreRix.Logic.Calendar;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.Mvvm;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.BaseClasses.ComponentModel;
using LanreRix.UI.Pages.Calendar.EventOperations;
using LanreRix.UI.Pages.Common.Models;
using Microsoft.Extensions.DependencyInjection;

namespace LanreRix.UI.Pages.Calendar.Factories;

/// <summary>
///     Makes a calendar page's view model with what it shares with its event pages: the events of the visible period,
///     the fetching of later events and of a refresh, and the changes that the event pages made.
/// </summary>
public sealed class CalendarViewModelFactory : ICalendarViewModelFactory
{
    private readonly IServiceProvider _ServiceProvider;

    public CalendarViewModelFactory(IServiceProvider serviceProvider)
    {
        _ServiceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
    }

    /// <summary>
    /// calendarViewModelType needs a constructor that accepts these arguments; ActivatorUtilities
    /// matches them to its parameters by type and resolves the rest from the provider, and the cast
    /// throws if the created object is not an AppPageViewModel.
    /// </summary>
    public AppPageViewModel Create(Type calendarViewModelType)
    {
        var ownerContext = _ServiceProvider.GetRequiredService<IOwnerContext>();
        var events = new CalendarEvents(
            ownerContext,
            _ServiceProvider.GetRequiredService<ICalendarService>(),
            _ServiceProvider.GetRequiredService<IAvailableShiftsService>(),
            _ServiceProvider.GetRequiredService<IEventViewModelFactory>());

        // The method groups are cast to exact delegate types because a method group has no type of
        // its own and could not otherwise be passed as an object argument.
        return (AppPageViewModel)ActivatorUtilities.CreateInstance(
            _ServiceProvider,
            calendarViewModelType,
            ownerContext,
            events.EventViewModels,
            events.VisibleInterval,
            events.MaxDate,
            (Action<IEnumerable<CalendarEventOperation>>)events.ApplyOperations,
            (Func<DateTime, bool, Task>)events.FetchFutureEventsAsync,
            (Func<bool, Task>)events.RefreshAsync);
    }

    /// <summary>
    /// Holds one calendar page's events; each Create makes a new instance, so pages made by
    /// separate calls never share an event list.
    /// </summary>
    private sealed class CalendarEvents : ViewModelBase
    {
        private readonly IOwnerContext _OwnerContext;
        private readonly ICalendarService _CalendarService;
        private readonly IAvailableShiftsService _AvailableShiftsService;
        private readonly IEventViewModelFactory _EventViewModelFactory;

        public CalendarEvents(IOwnerContext ownerContext, ICalendarService calendarService, IAvailableShiftsService availableShiftsService, IEventViewModelFactory eventViewModelFactory)
            : base(ownerContext)
        {
            _OwnerContext = ownerContext;
            _CalendarService = calendarService;
            _AvailableShiftsService = availableShiftsService;
            _EventViewModelFactory = eventViewModelFactory;

            // The first window starts on day 1 of last month and ends one month after today, e.g.
            // on the 20th it runs from the 1st of last month to the 20th of next month.
            var firstDate = DateTime.Today.AddMonths(-1);
            EventViewModels = List<IEventViewModel>();
            VisibleInterval = Property("VisibleInterval", new Interval<DateTime>(new DateTime(firstDate.Year, firstDate.Month, 1), DateTime.Today.AddMonths(1)));
            // Fixed at creation, one year ahead; FetchFutureEventsAsync never extends the interval
            // past it.
            MaxDate = DateTime.Today.AddYears(1);
        }

        public IListProperty<IEventViewModel> EventViewModels { get; }

        public IProperty<Interval<DateTime>> VisibleInterval { get; }

        public DateTime MaxDate { get; }

        /// <summary>
        /// Reloads the whole visible interval; the list is cleared only after the fetch completes,
        /// so the old events stay shown while loading and remain if the fetch throws.
        /// </summary>
        public async Task RefreshAsync(bool fetchAvailableShifts)
        {
            var interval = VisibleInterval.Value;
            var eventViewModels = await GetEventViewModelsAsync(interval.Start, interval.End, fetchAvailableShifts);

            EventViewModels.Clear();
            EventViewModels.AddRange(eventViewModels);
        }

        /// <summary>
        /// Loads only the range between the current end and the new end, then appends it to the
        /// list.
        /// </summary>
        public async Task FetchFutureEventsAsync(DateTime fetchDate, bool fetchAvailableShifts)
        {
            var interval = VisibleInterval.Value;
            // E.g. a fetchDate on day 10 of a month gives an end on day 10 of the next month, or
            // MaxDate if that is earlier.
            var end = fetchDate.Date.AddMonths(1);
            end = end > MaxDate ? MaxDate : end;

            // Nothing is fetched when the new end does not pass the current one, e.g. for a date
            // inside the loaded range or once MaxDate has been reached.
            if (end <= interval.End)
            {
                return;
            }

            var eventViewModels = await GetEventViewModelsAsync(interval.End, end, fetchAvailableShifts);
            // The interval grows only after the fetch succeeds, so a failed fetch leaves it
            // unchanged and a later call retries the same range.
            VisibleInterval.Value = interval with { End = end };

            // Skips view models whose key and display date are already listed, so an event
            // returned again by this fetch does not show twice on the same day.
            var knownKeys = EventViewModels.Select(p => (p.UniqueKey, p.DisplayDate)).ToHashSet();
            EventViewModels.AddRange(eventViewModels.Where(p => !knownKeys.Contains((p.UniqueKey, p.DisplayDate))));
        }

        /// <summary>
        /// Applies operations in order. For each one, every view model with its key is removed
        /// first, since a multi-day all-day event has one per day, and then Add and Update create
        /// them again from the new model; Update is thus a full replacement and a repeated Add adds
        /// no duplicates. A null sequence does nothing.
        /// </summary>
        public void ApplyOperations(IEnumerable<CalendarEventOperation> operations)
        {
            foreach (var operation in operations ?? [])
            {
                foreach (var eventViewModel in EventViewModels.Where(p => p.UniqueKey.Equals(operation.Key)).ToList())
                {
                    EventViewModels.Remove(eventViewModel);
                }

                if (operation.Operation != CalendarEventOperation.OperationType.Delete && operation.EventModel is not null)
                {
                    EventViewModels.AddRange(_EventViewModelFactory.Create(_OwnerContext, operation.EventModel));
                }
            }
        }

        /// <summary>
        /// Loads calendar events, plus available shifts when asked, from start to end; a null
        /// result from either service counts as empty, and ToList runs the factory once, so each
        /// model's view models are created a single time.
        /// </summary>
        private async Task<List<IEventViewModel>> GetEventViewModelsAsync(DateTime start, DateTime end, bool fetchAvailableShifts)
        {
            var eventModels = new List<EventModelBase>(await _CalendarService.GetEventsAsync(start, end, CancellationToken.None) ?? []);

            if (fetchAvailableShifts)
            {
                eventModels.AddRange(await _AvailableShiftsService.GetAvailableShiftsAsync(start, end, CancellationToken.None) ?? []);
            }

            return eventModels.SelectMany(p => _EventViewModelFactory.Create(_OwnerContext, p)).ToList();
        }
    }
}
