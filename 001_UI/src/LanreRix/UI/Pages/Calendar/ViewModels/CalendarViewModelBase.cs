/*
 * Drives a calendar page that shows event view models either as a day view for the selected date
 * or as a scrolling list grouped by month, and subscribes to messages about flexitime, absence,
 * extra and feature settings. Whenever the shared event list changes, UpdateListViewEvents
 * filters, groups and sorts it into _AvailableViewEvents, which is the single source for both
 * views. Deferred watchers then diff that list into the bound collections on the main thread, but
 * only while the matching view is visible. The plain flags _IsListViewOutOfSync and
 * _IsScrollOutOfSync record pending list and scroll work until the list can be shown.
 * _IgnoreEventUpdate starts true and is cleared only after PopulateCalendarData, which runs from
 * OnViewModelAssigned, so fetches and refresh requests do nothing until that first load has
 * finished.
 */
using CommunityToolkit.Mvvm.Input;

using LanreRix.Constants;
using LanreRix.ExtensionMethods;
using LanreRix.Extensions;
using LanreRix.Resources;
using LanreRix.Services.Availability;
using LanreRix.Services.Settings;
using LanreRix.UI.BaseClasses.ComponentModel;
using LanreRix.UI.Pages.Calendar.DomainModels;
using LanreRix.UI.Pages.Calendar.Enums;
using LanreRix.UI.Pages.Calendar.EventOperations;
using LanreRix.UI.Pages.Calendar.Models;
using LanreRix.UI.Pages.Calendar.Services.Navigation;
using LanreRix.UI.Pages.CalendarDetails.ViewModels;
using LanreRix.UI.Pages.Common.Models;
using LanreRix.UI.Windows;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Galbemex.Wfm.LanreRix.Core.Intervals;
using Galbemex.Wfm.LanreRix.Logic.Calendar;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.Logic.Config;
using Galbemex.Wfm.LanreRix.Logic.Config.Models;
using Galbemex.Wfm.LanreRix.Logic.ExtensionMethods;
using Galbemex.Wfm.LanreRix.Logic.Messages;
using Galbemex.Wfm.LanreRix.ServiceLayer.DeviceProviders;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.Mvvm;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.Pages.Calendar.ViewModels;

/// <summary>
/// Subclasses supply the page type, whether available shifts are fetched, and the three filters
/// that decide which events reach the list and each day-view section.
/// </summary>
public abstract class CalendarViewModelBase
    : AppPageViewModel,
        IEventPageViewModel,
        ISubscriber<FlexitimeAvailabilityChangedMessage>,
        ISubscriber<AbsencesAvailabilityChangedMessage>,
        ISubscriber<ExtraAvailabilityChangedMessage>,
        ISubscriber<FeatureSettingsUpdatedMessage>
{
    private readonly IConfigService _ConfigService;
    protected readonly IAppSettingsService _SettingsService;

    protected readonly System.Globalization.CultureInfo _CurrentCulture;
    protected readonly ICalendarService _CalendarService;
    private readonly ISignal _PageAppearingSignal;

    private readonly AbsenceDomainModel _AbsenceDomainModel;
    private readonly CreateExtraRequestDomainModel _ExtraDomainModel;
    private readonly IPageAvailability _PageAvailability;
    private readonly ICalendarNavigationService _CalendarNavigationService;

    /// <summary>
    /// Shared source of all event view models; any change to it triggers a rebuild of
    /// _AvailableViewEvents, and the whole list is also handed to the details page.
    /// </summary>
    private readonly IListProperty<IEventViewModel> _EventViewModels;
    /// <summary>
    /// Callback handed to the create and details pages so they can report the operations they
    /// performed.
    /// </summary>
    private readonly Action<IEnumerable<CalendarEventOperation>> _PerformedOperations;
    /// <summary>
    /// Loads events from the given date onward; the bool passed is always FetchAvailableShifts.
    /// </summary>
    private readonly Func<DateTime, bool, Task> _FetchFutureEvents;
    /// <summary>
    /// Reloads calendar data; called with FetchAvailableShifts on first population and on some
    /// refresh requests.
    /// </summary>
    private readonly Func<bool, Task> _Refresh;

    /// <summary>
    /// Filtered, month-headed and sorted events; the day view, the index-to-date mapping and the
    /// red-date colour all read from it, so it must match _ListViewEvents item for item once the
    /// list has been synced.
    /// </summary>
    private readonly IListProperty<IEventViewModel> _AvailableViewEvents;

    /// <summary>
    /// Exposed as IsBatchUpdating; guards UpdateListViewEvents against re-entry, and its change
    /// from true back to false is what wakes the list sync watcher.
    /// </summary>
    private readonly IProperty<bool> _IsUpdatingEventViewModels;
    private readonly IProperty<DateTime> _SelectedDate;
    private readonly IProperty<CalendarViews> _CurrentView;
    private readonly IProperty<bool> _IsAbsenceRequestAvailable;
    private readonly IProperty<bool> _IsExtraRequestAvailable;
    private readonly IProperty<bool> _IsRegisterAbsenceFeatureEnabled;
    private readonly IProperty<bool> _IsRegisterExtraFeatureEnabled;
    private readonly IProperty<bool> _IsFlexAvailable;

    private readonly IReadableProperty<bool> _IsAbsenceRequestMenuItemAvailable;
    private readonly IReadableProperty<bool> _IsExtraRequestMenuItemAvailable;

    private readonly IProperty<bool> _CanRegisterAbsenceRequestOnAnyDepartments;
    private readonly IProperty<bool> _CanRegisterExtraRequestOnAnyDepartments;

    private readonly IProperty<bool> _IsDayNavigating;

    /// <summary>
    /// Written by the list view while scrolling and by ScrollToSpecificDateItem; each change
    /// selects the date of the item at that index after a 100 ms defer.
    /// </summary>
    private readonly IProperty<int> _FirstVisibleItemIndex;
    private readonly IReadableProperty<string> _ToggleIcon;
    private readonly IReadableProperty<string> _TodayIcon;
    private readonly IReadableProperty<Color> _SelectedDateTextColor;
    private readonly IReadableProperty<bool> _SelectedDateIsInThePast;
    private readonly IReadableProperty<bool> _IsDayViewVisible;
    private readonly IReadableProperty<bool> _IsListViewVisible;

    /// <summary>
    /// Date range of the events loaded so far; its End is compared with _MaxDate to decide whether
    /// more can be fetched.
    /// </summary>
    private readonly IProperty<Interval<DateTime>> _VisibleInterval;
    private readonly DateTime _MaxDate;

    /// <summary>
    /// Set whenever _AvailableViewEvents or the page data changed but _ListViewEvents has not yet
    /// been diffed; it is a plain field, so setting it triggers nothing by itself.
    /// </summary>
    private bool _IsListViewOutOfSync;
    /// <summary>
    /// Set when the selected date moved while the list could not scroll; consumed by the list sync
    /// watcher, by ToggleViewCommandAction or by a successful scroll.
    /// </summary>
    private bool _IsScrollOutOfSync;
    /// <summary>
    /// Set by an AccountChanged refresh request; the next OnPageAppearing clears both views and
    /// reloads everything.
    /// </summary>
    private bool _HasAccountChanged;

    private readonly IReadableProperty<bool> _HasEventsOnCurrentDate;
    /// <summary>
    /// Deferred computed day list; _DayViewEvents is the bound collection it is diffed into, so
    /// rows are reused rather than replaced.
    /// </summary>
    private readonly IReadableProperty<List<IEventViewModel>> _InternalDayViewEvents;
    private readonly IListProperty<IEventViewModel> _DayViewEvents;
    private readonly IListProperty<IEventViewModel> _ListViewEvents;
    private readonly IProperty<IEventViewModel?> _ScrollToCalendarItem;

    /// <summary>
    /// Starts true so no fetch or refresh runs before the first load; also held true while a fetch
    /// or refresh is in progress so that calls do not overlap.
    /// </summary>
    private bool _IgnoreEventUpdate = true;

    /// <summary>
    /// Passed to both _Refresh and _FetchFutureEvents.
    /// </summary>
    protected abstract bool FetchAvailableShifts { get; }

    /// <summary>
    /// Matched against the Shell route by IsCurrentPage.
    /// </summary>
    protected abstract Type PageType { get; }
    /// <summary>
    /// Decides which events enter _AvailableViewEvents, so it limits the day view as well as the
    /// list view.
    /// </summary>
    protected abstract bool ListViewFilter(IEventViewModel eventViewModel);

    /// <summary>
    /// Applied to the selected date's events; an event matching both section filters appears in
    /// both sections, and one matching neither is not shown in the day view.
    /// </summary>
    protected abstract bool WorkHoursSectionFilter(IEventViewModel eventViewModel);

    protected abstract bool TaskSectionFilter(IEventViewModel eventViewModel);

    /// <summary>
    /// Every dependency except the two factories is null-checked; the factories are called directly
    /// to create the absence and extra domain models.
    /// </summary>
    protected CalendarViewModelBase(
        IOwnerContext ownerContext,
        ILocalizationProvider localizationProvider,
        IAppSettingsService settingService,
        IConfigService configService,
        ICalendarService calendarService,
        IPageAvailability pageAvailability,
        IAbsenceDomainModelFactory absenceDomainModelFactory,
        IExtraDomainModelFactory extraDomainModelFactory,
        ICalendarNavigationService calendarNavigationService,
        IListProperty<IEventViewModel> eventViewModels,
        IProperty<Interval<DateTime>> visibleInterval,
        DateTime maxDate,
        Action<IEnumerable<CalendarEventOperation>> performedOperations,
        Func<DateTime, bool, Task> fetchFutureEvents,
        Func<bool, Task> refresh)
        : base(ownerContext)
    {
        _ = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));

        // Computed values that register on this signal (TodayIcon and the day view events)
        // re-evaluate when OnPageAppearing pulses it, so values that depend on today or on the
        // current route refresh when the page is shown again.
        _PageAppearingSignal = Signal();

        _AbsenceDomainModel = absenceDomainModelFactory.Create();
        _ExtraDomainModel = extraDomainModelFactory.Create();
        _CalendarService = calendarService ?? throw new ArgumentNullException(nameof(calendarService));
        _SettingsService = settingService ?? throw new ArgumentNullException(nameof(settingService));
        _ConfigService = configService ?? throw new ArgumentNullException(nameof(configService));
        _PageAvailability = pageAvailability ?? throw new ArgumentNullException(nameof(pageAvailability));
        _CalendarNavigationService = calendarNavigationService ?? throw new ArgumentNullException(nameof(calendarNavigationService));
        _EventViewModels = eventViewModels ?? throw new ArgumentNullException(nameof(eventViewModels));
        _PerformedOperations = performedOperations ?? throw new ArgumentNullException(nameof(performedOperations));
        _FetchFutureEvents = fetchFutureEvents ?? throw new ArgumentNullException(nameof(fetchFutureEvents));
        _Refresh = refresh ?? throw new ArgumentNullException(nameof(refresh));
        _CurrentCulture = localizationProvider.GetCurrentCultureInfo();

        _IsUpdatingEventViewModels = Property("IsBatchUpdating", false);
        // Starts from the last view saved in settings; list view unless the saved value is exactly
        // the day view name.
        _CurrentView = Property("CurrentView", GetCalendarViewFromSettings);
        _SelectedDate = Property("SelectedDate", DateTime.Today);
        _FirstVisibleItemIndex = Property("FirstVisibleItemIndex", 0);

        // Calendar event page header data
        _IsDayNavigating = Property("IsDayNavigating", false);
        _IsAbsenceRequestAvailable = Property("IsAbsenceRequestAvailable", false);
        _IsExtraRequestAvailable = Property("IsExtraRequestAvailable", false);
        _IsRegisterAbsenceFeatureEnabled = Property("IsRegisterAbsenceFeatureEnabled", false);
        _IsRegisterExtraFeatureEnabled = Property("IsRegisterExtraFeatureEnabled", false);
        _CanRegisterAbsenceRequestOnAnyDepartments = Property("CanRegisterAbsenceRequestOnAnyDepartments", false);
        _CanRegisterExtraRequestOnAnyDepartments = Property("CanRegisterExtraRequestOnAnyDepartments", false);
        _IsFlexAvailable = Property("IsFlexAvailable", false);

        _ScrollToCalendarItem = Property<IEventViewModel?>("ScrollToItem");

        _VisibleInterval = visibleInterval ?? throw new NullReferenceException(nameof(visibleInterval));
        _MaxDate = maxDate;
        _AvailableViewEvents = List<IEventViewModel>();

        // Re-evaluates at most every 100 ms when the properties read inside GetDayViewEvents
        // change.
        _InternalDayViewEvents = Computed(
            "DayViewEvents",
            Defer.FromMilliseconds(100),
            () => GetDayViewEvents().ToList()
        );

        _DayViewEvents = List<IEventViewModel>();
        _ListViewEvents = List<IEventViewModel>();

        // Shows the icon of the view the toggle would switch to.
        _ToggleIcon = Computed(
            "ToggleIcon",
            () => CurrentView == CalendarViews.ListView ? "calendar_day_24px.png" : "calendar_list.png"
        );

        _IsDayViewVisible = Computed("IsDayViewVisible", () => _CurrentView.Value == CalendarViews.DayView);
        _IsListViewVisible = Computed("IsListViewVisible", () => _CurrentView.Value == CalendarViews.ListView);
        _SelectedDateTextColor = Computed("SelectedDateTextColor", GetSelectedDateTextColor);
        _SelectedDateIsInThePast = Computed("SelectedDateIsInThePast", () => _SelectedDate.Value < DateTime.Today);
        // Reads the bound DayViewEvents, so section headers count as events here.
        _HasEventsOnCurrentDate = Computed("HasEventsOnCurrentDate", () => DayViewEvents.Any());

        // Builds the icon name from today's day of month, for example the 7th gives
        // "calendar_today_7_24px.png"; registering on the signal lets it change after midnight
        // once the page appears again.
        _TodayIcon = Computed(
            "TodayIcon",
            () =>
            {
                _PageAppearingSignal.Register();

                return $"calendar_today_{DateTime.Today.Day}_24px.png";
            }
        );

        _IsAbsenceRequestMenuItemAvailable = Computed(
            "IsAbsenceRequestMenuItemAvailable",
            () => _IsRegisterAbsenceFeatureEnabled.Value &&
                  _IsAbsenceRequestAvailable.Value &&
                  _CanRegisterAbsenceRequestOnAnyDepartments.Value
        );

        _IsExtraRequestMenuItemAvailable = Computed(
            "IsExtraRequestMenuItemAvailable",
            () => _IsRegisterExtraFeatureEnabled.Value &&
                  _IsExtraRequestAvailable.Value &&
                  _CanRegisterExtraRequestOnAnyDepartments.Value
        );

        // Enabled while the loaded end date is on or before _MaxDate; the action itself returns
        // when the end is at or past _MaxDate, so an end exactly equal to _MaxDate enables the
        // command but fetches nothing.
        RemainingItemsThresholdReachedCommand = Command(
            "RemainingItemsThresholdReachedCommand",
            RemainingItemsThresholdReachedCommandAction,
            () => _VisibleInterval.Value.End.Date <= _MaxDate
        );
        // Unavailable while IsWorking is true.
        GoToTodayCommand = Command(
            "GoToTodayCommand",
            GoToTodayCommandAction,
            () => !IsWorking
        );
        PromptDateSelectionCommand = Command("PromptDateSelectionCommand", PromptDateSelectionCommandAction);
        ToggleViewCommand = Command("ToggleViewCommand", ToggleViewCommandAction, () => !IsWorking);
        NavigateToFlexPageCommand = Command("NavigateToFlexPageCommand", NavigateToFlexPageCommandAction);

        NavigateToAbsencePageCommand = Command("NavigateToAbsencePageCommand", NavigateToAbsencePageCommandActionAsync);
        NavigateToExtraPageCommand = Command("NavigateToExtraPageCommand", NavigateToExtraPageCommandActionAsync);
        NavigateToCreateAvailabilityPageCommand = Command(
            "NavigateToCreateAvailabilityPageCommand",
            NavigateToCreateAvailabilityPageCommandActionAsync
        );

        // Built as an AsyncRelayCommand rather than through Command, which is why the property is
        // typed as System.Windows.Input.ICommand.
        GoToEventDetailsPageCommand = new AsyncRelayCommand<IEventViewModel>(GoToEventDetailsPageCommandAction);

        // Both day-step commands are disabled while IsDayNavigating is true.
        PreviousDayCommand = Command("PreviousDayCommand", PreviousDayCommandAction, () => !IsDayNavigating);

        NextDayCommand = Command("NextDayCommand", NextDayCommandAction, () => !IsDayNavigating);

        // Diffs the computed day list into the bound collection on the main thread; while the day
        // view is hidden the collection keeps its old content until the view becomes visible and
        // triggers this again.
        WhenChanged(
            new IProperty[] { _InternalDayViewEvents, _IsDayViewVisible },
            Defer.FromMilliseconds(100),
            () =>
            {
                if (_InternalDayViewEvents.Value is null || !_IsDayViewVisible.Value)
                {
                    return;
                }

                // Items are matched by key, display date and concrete type, so view models of
                // different types with the same key and date are never paired.
                ProgressScope(
                    () => InvokeOnMainThread(
                        () => _DayViewEvents.ApplyUpdate(
                            _InternalDayViewEvents.Value.ToList(),
                            p => (p.UniqueKey, DateTime: p.DisplayDate, Type: p.GetType())
                        )
                    )
                );
            }
        );

        // Syncs the list only when no batch update is running, the list view is visible and a
        // rebuild is pending; the change of IsBatchUpdating back to false in UpdateListViewEvents,
        // or the list view becoming visible, is what starts it.
        WhenChanged(
            new IProperty[] { _IsUpdatingEventViewModels, _IsListViewVisible },
            Defer.FromMilliseconds(100),
            () =>
            {
                if (_IsUpdatingEventViewModels.Value || !_IsListViewVisible.Value || !_IsListViewOutOfSync)
                {
                    return;
                }

                ProgressScope(
                    () =>
                    {
                        // Captured before the diff, because afterwards the list is no longer
                        // empty.
                        bool isFirstPopulation = !_ListViewEvents.Any();
                        InvokeOnMainThread(
                            () =>
                            {
                                // Matched pairs keep the old view model instance, which takes the
                                // new model, so bound rows stay in place instead of being
                                // recreated.
                                _ListViewEvents.ApplyUpdate(
                                    _AvailableViewEvents.ToList(),
                                    p => (p.UniqueKey, p.DisplayDate),
                                    beforeUpdate: updatedItem =>
                                    {
                                        var (oldEvent, updatedEvent) = (updatedItem.OldItem,  updatedItem.NewItem);
                                        oldEvent.UpdateEventModel(updatedEvent.Model);
                                    }
                                );

                                // On first fill, or when a date change is waiting to be shown, the
                                // list is scrolled to the selected date.
                                if (isFirstPopulation || _IsScrollOutOfSync)
                                {
                                    ScrollToSpecificDateItem(_SelectedDate.Value);
                                }
                            }
                        );
                        // Cleared after the main-thread call has been issued, not inside it.
                        _IsListViewOutOfSync = false;
                    }
                );
            }
        );

        // Persists the view each time it changes so the next page instance opens in the same view.
        WhenChanged(
            _CurrentView,
            SaveLastCalendarViewSetting
        );

        // Deferred by 100 ms so fast scrolling updates the selected date only once the index has
        // settled.
        WhenChanged(
            new IProperty[] { _FirstVisibleItemIndex },
            Defer.FromMilliseconds(100),
            () =>
            {
                SetSelectedDateByIndex(_FirstVisibleItemIndex.Value);
            }
        );

        // Any change to the shared event list rebuilds the available events inside a progress
        // scope.
        WhenChanged(
            _EventViewModels,
            () => { ProgressScope(UpdateListViewEvents); }
        );
    }

    /// <summary>
    /// Maps a list index to its date; ignored when the index is outside _AvailableViewEvents or the
    /// list view is hidden, for example index 3 selects the date of the fourth item.
    /// </summary>
    private void SetSelectedDateByIndex(int eventItemIndex)
    {
        if (eventItemIndex < 0 || !_AvailableViewEvents.Any() || eventItemIndex >= _AvailableViewEvents.Count || !_IsListViewVisible.Value)
        {
            return;
        }

        _SelectedDate.Value = _AvailableViewEvents[eventItemIndex].DisplayDate.Date;
    }

    /// <summary>
    /// Rebuilds _AvailableViewEvents from the shared events; returns at once if a rebuild is
    /// already running.
    /// </summary>
    private void UpdateListViewEvents()
    {
        if (_IsUpdatingEventViewModels.Value)
        {
            return;
        }

        if (!IsCurrentPage)
        {
            _IsListViewOutOfSync = true;
        }

        // Raising and then lowering this flag around the rebuild is what triggers the deferred
        // list sync watcher, which then sees _IsListViewOutOfSync set.
        _IsUpdatingEventViewModels.Value = true;
        var newAvailableViewEvents = GetUpdatedEvents().ToList();
        _AvailableViewEvents.Clear();
        _AvailableViewEvents.AddRange(newAvailableViewEvents);
        _IsListViewOutOfSync = true;
        _IsUpdatingEventViewModels.Value = false;
    }

    /// <summary>
    /// True when the Shell's current route contains PageType; it is not an observable property, so
    /// computed values depending on it need the appearing signal.
    /// </summary>
    private bool IsCurrentPage => Shell.Current.CurrentRouteContains(PageType);

    [SuppressMessage(
        "Gblas",
        "GBLA0002:Ensure that all visible or presumed visible resources are localized using the most appropriate language.",
        Justification = "Header Strings are not viewable by user and are not localized"
    )]
    private IEnumerable<IEventViewModel> GetUpdatedEvents()
    {
        // Applies the subclass filter and then inserts a placeholder when nothing falls on today,
        // so the list always has an item for today to scroll to.
        var filteredEvents = _EventViewModels.Where(ListViewFilter).ToList();

        if (filteredEvents.All(p => p.DisplayDate.Date != DateTime.Today))
        {
            filteredEvents.Add(new EmptyTodayViewModel(OwnerContext));
        }

        if (!filteredEvents.Any())
        {
            return GetSortedEventViewModels(filteredEvents);
        }

        var eventViewModels = new List<IEventViewModel>();
        // Groups by the value of GetFirstMonthDate on each display date; lookup groups keep the
        // order in which their keys first appear, so the first group belongs to the month of the
        // first event in source order.
        var groupedEvents = filteredEvents.ToLookup(
            p => p.DisplayDate.GetFirstMonthDate()
        );

        // The first group gets no header; each later group is preceded by a header whose text is
        // the month name formatted with the current culture, for example March events then April
        // events give March events, an "April" header, then April events.
        eventViewModels.AddRange(groupedEvents.First());

        foreach (var group in groupedEvents.Skip(1))
        {
            eventViewModels.Add(
                new HeaderEventViewModel(
                    OwnerContext,
                    group.Key,
                    group.Key.ToString("MMMM")
                )
            );

            eventViewModels.AddRange(group);
        }

        // The combined list is sorted afterwards, so headers end up wherever their own display
        // date places them.
        return GetSortedEventViewModels(eventViewModels);
    }

    /// <summary>
    /// Orders by display date, then Priority, then start time of day, then end time of day; OrderBy
    /// is stable, so full ties keep their input order.
    /// </summary>
    private static IEnumerable<IEventViewModel> GetSortedEventViewModels(List<IEventViewModel> eventViewModelList)
    {
        return eventViewModelList
            .OrderBy(p => p.DisplayDate)
            .ThenBy(p => p.Priority)
            .ThenBy(p => p.Start.TimeOfDay)
            .ThenBy(p => p.End.TimeOfDay);
    }

    /// <summary>
    /// After an account change both views are emptied and fully reloaded instead of just pulsing
    /// the signal; the flag is cleared only after that reload completes.
    /// </summary>
    public override async void OnPageAppearing()
    {
        base.OnPageAppearing();

        if (_HasAccountChanged)
        {
            _DayViewEvents.Clear();
            _ListViewEvents.Clear();

            await PopulateCalendarData();
            _HasAccountChanged = false;

            return;
        }

        _PageAppearingSignal.Pulse();
    }

    /// <summary>
    /// First load of the page data when the view model is bound to its view.
    /// </summary>
    public override Task OnViewModelAssigned()
    {
        return PopulateCalendarData();
    }

    /// <summary>
    /// Runs the availability checks, feature settings, department checks and the calendar refresh
    /// concurrently, then on the main thread enables event updates, rebuilds the list and scrolls
    /// to today.
    /// </summary>
    private async Task PopulateCalendarData()
    {
        await ProgressScopeAsync(
            async () =>
            {
                await Task.WhenAll(
                    UpdateAbsenceRequestAvailabilityAsync(),
                    UpdateExtraRequestAvailabilityAsync(),
                    UpdateFlexAvailabilityAsync(),
                    UpdateFeatureSettingsAsync(),
                    UpdateAbsenceRequestAvailableDepartmentAsync(),
                    UpdateExtraRequestAvailableDepartmentAsync(),
                    _Refresh(FetchAvailableShifts)
                );

                InvokeOnMainThread(
                    () =>
                    {
                        _IgnoreEventUpdate = false;
                        UpdateListViewEvents();
                        ScrollToSpecificDateItem(DateTime.Today);
                    }
                );
            }
        );
    }

    /// <summary>
    /// Triggered as the list nears its end; fetches from the current loaded end, for example an end
    /// of the 31st with a later max date fetches from the 31st onward.
    /// </summary>
    private async void RemainingItemsThresholdReachedCommandAction()
    {
        var visibleInterval = _VisibleInterval.Value;
        var fetchDate = visibleInterval.End;
        
        if (fetchDate >= _MaxDate)
        {
            return;
        }

        await FetchFutureEventsAsync(fetchDate);
    }

    /// <summary>
    /// Does nothing before the first load or while another fetch or refresh holds
    /// _IgnoreEventUpdate; once the fetch returns, updates are enabled again and the list is
    /// rebuilt.
    /// </summary>
    private async Task FetchFutureEventsAsync(DateTime fetchDate)
    {
        if (_IgnoreEventUpdate)
        {
            return;
        }

        await ProgressScopeAsync(
            async () =>
            {
                _IgnoreEventUpdate = true;

                await _FetchFutureEvents(fetchDate, FetchAvailableShifts);

                _IgnoreEventUpdate = false;
                UpdateListViewEvents();
            }
        );
    }

    /// <summary>
    /// Message handlers move work to the main thread because they update bound properties.
    /// </summary>
    public async void Notify(FlexitimeAvailabilityChangedMessage message)
    {
        await InvokeOnMainThreadAsync(UpdateFlexAvailabilityAsync);
    }

    public async void Notify(AbsencesAvailabilityChangedMessage message)
    {
        await InvokeOnMainThreadAsync(UpdateAbsenceRequestAvailabilityAsync);
    }

    public async void Notify(ExtraAvailabilityChangedMessage message)
    {
        await InvokeOnMainThreadAsync(UpdateExtraRequestAvailabilityAsync);
    }

    /// <summary>
    /// The message already carries the settings, so no service call is needed.
    /// </summary>
    public void Notify(FeatureSettingsUpdatedMessage message)
    {
        InvokeOnMainThread(() => UpdateFeature(message));
    }

    public ICommand GoToTodayCommand { get; }
    public ICommand PromptDateSelectionCommand { get; }
    public ICommand PreviousDayCommand { get; }
    public ICommand NextDayCommand { get; }
    public ICommand ToggleViewCommand { get; }
    public ICommand NavigateToFlexPageCommand { get; }
    public ICommand NavigateToAbsencePageCommand { get; }
    public ICommand NavigateToCreateAvailabilityPageCommand { get; }
    public ICommand NavigateToExtraPageCommand { get; }

    public System.Windows.Input.ICommand GoToEventDetailsPageCommand { get; }

    public DateTime SelectedDate => _SelectedDate.Value;

    public int FirstVisibleItemIndex
    {
        get => _FirstVisibleItemIndex.Value;
        set => _FirstVisibleItemIndex.Value = value;
    }

    public Color SelectedDateTextColor => _SelectedDateTextColor.Value;
    public bool SelectedDateIsInThePast => _SelectedDateIsInThePast.Value;
    public bool IsDayViewVisible => _IsDayViewVisible.Value;
    public bool IsListViewVisible => _IsListViewVisible.Value;
    public bool IsAbsenceRequestAvailable => _IsAbsenceRequestAvailable.Value;
    public bool IsExtraRequestAvailable => _IsExtraRequestAvailable.Value;
    public bool IsRegisterAbsenceFeatureEnabled => _IsRegisterAbsenceFeatureEnabled.Value;
    public bool IsRegisterExtraFeatureEnabled => _IsRegisterExtraFeatureEnabled.Value;
    public bool CanRegisterAbsenceRequestOnAnyDepartments => _CanRegisterAbsenceRequestOnAnyDepartments.Value;
    public bool CanRegisterExtraRequestOnAnyDepartments => _CanRegisterExtraRequestOnAnyDepartments.Value;
    public bool IsFlexAvailable => _IsFlexAvailable.Value;
    public string ToggleIcon => _ToggleIcon.Value;
    public string TodayIcon => _TodayIcon.Value;
    public bool IsBatchUpdating => _IsUpdatingEventViewModels.Value;

    public CalendarViews CurrentView => _CurrentView.Value;

    /// <summary>
    /// Only the exact DayView name selects the day view; any other stored value, including none,
    /// falls back to the list view.
    /// </summary>
    private CalendarViews GetCalendarViewFromSettings =>
        _SettingsService.LastCalendarView == CalendarViews.DayView.ToString() ?
            CalendarViews.DayView :
            CalendarViews.ListView;

    public bool IsAbsenceRequestMenuItemAvailable => _IsAbsenceRequestMenuItemAvailable.Value;
    public bool IsExtraRequestMenuItemAvailable => _IsExtraRequestMenuItemAvailable.Value;

    private void SaveLastCalendarViewSetting()
    {
        _SettingsService.LastCalendarView = CurrentView.ToString();
    }

    /// <summary>
    /// In day view ScrollToSpecificDateItem returns early, so only the selected date changes.
    /// </summary>
    private void GoToTodayCommandAction()
    {
        _SelectedDate.Value = DateTime.Today;
        ScrollToSpecificDateItem(SelectedDate);
    }

    private void NavigateToFlexPageCommandAction()
    {
        _CalendarNavigationService.NavigateToFlexPageAsync();
    }

    /// <summary>
    /// The start date is prefilled with the selected date only in day view; in list view it stays
    /// null.
    /// </summary>
    private async void NavigateToAbsencePageCommandActionAsync()
    {
        var defaultValue = await _ConfigService.GetDefaultValuesAsync();
        var departmentCode = defaultValue.DepartmentCode;

        var defaultValues = new AbsenceRequestDefaultValues
        {
            DepartmentCode = departmentCode,
            Start = CurrentView == CalendarViews.DayView ? _SelectedDate.Value : null
        };

        await _CalendarNavigationService.NavigateToCreateAbsenceRequestPageAsync(
            OwnerContext,
            defaultValues,
            _PerformedOperations
        );
    }

    /// <summary>
    /// Same defaults as the absence page, with the date prefilled only in day view.
    /// </summary>
    private async void NavigateToExtraPageCommandActionAsync()
    {
        var defaultValue = await _ConfigService.GetDefaultValuesAsync();
        var departmentCode = defaultValue.DepartmentCode;

        var defaultValues = new ExtraRequestDefaultValues
        {
            DepartmentCode = departmentCode,
            Date = CurrentView == CalendarViews.DayView ? _SelectedDate.Value : null
        };

        await _CalendarNavigationService.NavigateToCreateExtraRequestPage(
            OwnerContext,
            defaultValues,
            _PerformedOperations
        );
    }

    /// <summary>
    /// Uses the selected date in day view and today in list view.
    /// </summary>
    public async void NavigateToCreateAvailabilityPageCommandActionAsync()
    {
        var defaultDate = CurrentView == CalendarViews.DayView ? _SelectedDate.Value : DateTime.Today;
        await _CalendarNavigationService.NavigateToCreateAvailabilityPage(OwnerContext, defaultDate);
    }

    /// <summary>
    /// Offers dates from the loaded start up to _MaxDate; a date past the loaded end is fetched
    /// first so the list can reach it.
    /// </summary>
    private void PromptDateSelectionCommandAction()
    {
        AppDialogs.DatePrompt(
            _SelectedDate.Value,
            async selectedDate =>
            {
                await ProgressScopeAsync(
                    async () =>
                    {
                        var fetchFutureEvents = selectedDate > _VisibleInterval.Value.End;
                        if (fetchFutureEvents)
                        {
                            await FetchFutureEventsAsync(selectedDate);
                        }

                        _SelectedDate.Value = selectedDate.Date;

                        // In day view, or after a fetch whose list rebuild is still pending, the
                        // scroll is deferred through the flag; otherwise the list scrolls
                        // immediately.
                        if (_IsDayViewVisible.Value | fetchFutureEvents)
                        {
                            _IsScrollOutOfSync = true;
                        }
                        else
                        {
                            ScrollToSpecificDateItem(selectedDate);
                        }
                    }
                );
            },
            _VisibleInterval.Value.Start, _MaxDate
        );
    }

    /// <summary>
    /// If the list is already synced but a scroll is pending, it scrolls now; if the list is still
    /// out of sync, the sync watcher scrolls once it runs, and switching to day view leaves the
    /// flag set because the scroll returns early.
    /// </summary>
    private void ToggleViewCommandAction()
    {
        var view = CurrentView == CalendarViews.DayView
            ? CalendarViews.ListView
            : CalendarViews.DayView;

        _CurrentView.Value = view;

        if (!_IsListViewOutOfSync && _IsScrollOutOfSync)
        {
            ScrollToSpecificDateItem(_SelectedDate.Value);
        }
    }

    /// <summary>
    /// Today is blue, a Sunday or any day with an event marked IsRedDate is red, and any other day
    /// uses the default text colour.
    /// </summary>
    private Color GetSelectedDateTextColor()
    {
        var selectedDate = _SelectedDate.Value;

        if (selectedDate == DateTime.Today)
        {
            return GalbemexColors.GalbemexOceanBlue;
        }

        if (selectedDate.DayOfWeek == DayOfWeek.Sunday ||
            _AvailableViewEvents.Where(p => p.DisplayDate.Date == selectedDate).Any(p => p.IsRedDate))
        {
            return GalbemexColors.Red;
        }

        return GalbemexColors.DefaultTextColor;
    }

    private void SetScrollToItem(IEventViewModel eventItem)
    {
        if (eventItem is null)
        {
            return;
        }

        ScrollToItem = eventItem;
    }

    /// <summary>
    /// Marks the scroll as pending so the list shows the new date when it is next visible.
    /// </summary>
    private void PreviousDayCommandAction()
    {
        _SelectedDate.Value = _SelectedDate.Value.AddDays(-1);
        _IsScrollOutOfSync = true;
    }

    private void NextDayCommandAction()
    {
        _SelectedDate.Value = _SelectedDate.Value.AddDays(1);
        _IsScrollOutOfSync = true;
    }

    /// <summary>
    /// Ignored before the first load and while another fetch or refresh runs; an account change is
    /// deferred to the next OnPageAppearing, and when the page is not current only a list rebuild
    /// is flagged.
    /// </summary>
    protected override async void OnDataRefreshRequest(AppPageViewModel.RefreshRequestReason refreshRequestReason)
    {
        if (_IgnoreEventUpdate)
        {
            return;
        }

        bool shouldRefreshHasChangedAccount = refreshRequestReason == RefreshRequestReason.AccountChanged;

        if (shouldRefreshHasChangedAccount)
        {
            _HasAccountChanged = true;
            return;
        }

        if (!IsCurrentPage)
        {
            _IsListViewOutOfSync = true;
            return;
        }

        // Blocks overlapping fetches and refreshes during the reload; cleared again after the
        // scope ends for reasons that skip the switch.
        _IgnoreEventUpdate = true;

        await ProgressScopeAsync(
            async () =>
            {
                // Only these four reasons reload calendar data; every reason that gets this far
                // still refreshes absence and flex availability.
                switch (refreshRequestReason)
                {
                    case RefreshRequestReason.FlexTimeUpdated:
                    case RefreshRequestReason.AbsenceRequestUpdated:
                    case RefreshRequestReason.ApprovalUpdated:
                    case RefreshRequestReason.FeatureSettingsUpdated:
                        await _Refresh(FetchAvailableShifts);
                        _IgnoreEventUpdate = false;
                        UpdateListViewEvents();
                        break;
                }

                await UpdateAbsenceRequestAvailabilityAsync();
                await UpdateFlexAvailabilityAsync();
            }
        );
        
        _IgnoreEventUpdate = false;
    }

    public bool IsDayNavigating
    {
        get => _IsDayNavigating.Value;
        private set => _IsDayNavigating.Value = value;
    }

    private async Task UpdateAbsenceRequestAvailabilityAsync()
    {
        _IsAbsenceRequestAvailable.Value = await _PageAvailability.CheckAbsenceRequestAvailability();
    }

    private async Task UpdateExtraRequestAvailabilityAsync()
    {
        _IsExtraRequestAvailable.Value = await _PageAvailability.CheckExtraRequestAvailability();
    }

    private void UpdateFeature(FeatureSettingsUpdatedMessage message)
    {
        _IsRegisterAbsenceFeatureEnabled.Value = message.FeatureSettings.AllowAbsenceRequestRegistration;
        _IsRegisterExtraFeatureEnabled.Value = message.FeatureSettings.AllowExtraRequestRegistration;
    }

    private async Task UpdateFlexAvailabilityAsync()
    {
        _IsFlexAvailable.Value = await _PageAvailability.CheckFlexAvailability();
    }

    /// <summary>
    /// A null settings model turns both registration features off.
    /// </summary>
    private async Task UpdateFeatureSettingsAsync()
    {
        var featureSettingsModel = await _ConfigService.GetFeatureSettingsAsync();

        _IsRegisterAbsenceFeatureEnabled.Value = featureSettingsModel?.AllowAbsenceRequestRegistration ?? false;
        _IsRegisterExtraFeatureEnabled.Value = featureSettingsModel?.AllowExtraRequestRegistration ?? false;
    }

    /// <summary>
    /// Registration is offered only when at least one department is returned.
    /// </summary>
    private async Task UpdateAbsenceRequestAvailableDepartmentAsync()
    {
        var departmentModels = await _AbsenceDomainModel.GetDepartmentModels();
        _CanRegisterAbsenceRequestOnAnyDepartments.Value = departmentModels.Any();
    }

    private async Task UpdateExtraRequestAvailableDepartmentAsync()
    {
        var departmentModels = await _ExtraDomainModel.GetDepartmentModelsAsync();
        _CanRegisterExtraRequestOnAnyDepartments.Value = departmentModels.Any();
    }

    /// <summary>
    /// Navigates only for a non-null event with details, passing the whole event list; otherwise it
    /// completes at once.
    /// </summary>
    private Task? GoToEventDetailsPageCommandAction(IEventViewModel? calendarEvent)
    {
        if (calendarEvent is not null && calendarEvent.HasDetails)
        {
            return _CalendarNavigationService.NavigateAsync(
                OwnerContext,
                calendarEvent,
                _EventViewModels,
                _PerformedOperations
            );
        }

        return Task.CompletedTask;
    }

    [SuppressMessage(
        "Gblas",
        "GBLA0002:Ensure that all visible or presumed visible resources are localized using the most appropriate language",
        Justification = "Constants are local data, No and not localized."
    )]
    private IEnumerable<IEventViewModel> GetDayViewEvents()
    {
        _PageAppearingSignal.Register();

        if (!_IsDayViewVisible.Value || !IsCurrentPage)
        {
            return [];
        }

        var selectedDate = _SelectedDate.Value;
        var availableViewEvents = _AvailableViewEvents.ToList();
        var updatedDateEvents = availableViewEvents
            .Where(p => p.DisplayDate.Date == selectedDate.Date)
            .ToList();

        var dayViewEvents = new List<IEventViewModel>();

        var workHoursEvents = updatedDateEvents
            .Where(WorkHoursSectionFilter)
            .ToList();

        if (workHoursEvents.Any())
        {
            // Singular or plural header by count, for example two shift events and one task give a
            // Shifts header, both shifts, a Task header and the task.
            var workHours = workHoursEvents.Count > 1 ? AppLocalization.Term_Shifts : AppLocalization.Term_Shift;
            dayViewEvents.Add(
                new HeaderEventViewModel(
                    OwnerContext,
                    selectedDate,
                    workHours
                )
            );

            dayViewEvents.AddRange(workHoursEvents);
        }

        var taskEvents = updatedDateEvents
            .Where(TaskSectionFilter)
            .ToList();

        if (taskEvents.Any())
        {
            var calendarTasks = taskEvents.Count > 1 ? AppLocalization.Term_Tasks : AppLocalization.Term_Task;
            dayViewEvents.Add(
                new HeaderEventViewModel(
                    OwnerContext,
                    selectedDate,
                    calendarTasks
                )
            );

            dayViewEvents.AddRange(taskEvents);
        }

        return dayViewEvents;
    }

    public IList<IEventViewModel> DayViewEvents => _DayViewEvents;
    public bool HasEventsOnCurrentDate => _HasEventsOnCurrentDate.Value;
    public IList<IEventViewModel> ListViewEvents => _ListViewEvents;

    public IEventViewModel? ScrollToItem
    {
        get => _ScrollToCalendarItem.Value;
        set => _ScrollToCalendarItem.Value = value;
    }

    public ICommand RemainingItemsThresholdReachedCommand { get; }

    /// <summary>
    /// No-op in day view or when the list is empty, which leaves any pending scroll flag set.
    /// </summary>
    protected void ScrollToSpecificDateItem(DateTime specificDate)
    {
        if (CurrentView == CalendarViews.DayView ||
            !ListViewEvents.Any())
        {
            return;
        }

        InvokeOnMainThread(
            () =>
            {
                // Picks the first item on or after the date, for example items on the 8th and 12th
                // with the 10th requested gives the 12th item.
                var selectedDateItem =
                    ListViewEvents.FirstOrDefault(
                        p => p.DisplayDate.Date >= specificDate.Date
                    ) ??
                    // if the selected date is not yet in the items that have
                    // been loaded so far, then find the last item (furthest in
                    // the future) and scroll to that
                    ListViewEvents.LastOrDefault();

                if (selectedDateItem is not null)
                {
                    SetScrollToItem(selectedDateItem);
                    // The selected date snaps to the found item's date, so a date with no events
                    // moves forward to the next date that has one.
                    _SelectedDate.Value = selectedDateItem.DisplayDate.Date;
                    var indexOf = ListViewEvents.IndexOf(selectedDateItem);

                    if (indexOf >= 0)
                    {
                        // Setting the index also triggers SetSelectedDateByIndex after its defer,
                        // which reads _AvailableViewEvents at the same position.
                        _FirstVisibleItemIndex.Value = indexOf;
                    }
                }

                _IsScrollOutOfSync = false;
            }
        );
    }
}
