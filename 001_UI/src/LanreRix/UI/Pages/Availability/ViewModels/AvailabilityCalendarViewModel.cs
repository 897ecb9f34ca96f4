/*
 * Loads and edits one day's availability. A new selected date, the view model being assigned, the
 * page appearing and a refresh request all reload the day inside a progress scope, which rebuilds
 * the rows. A tap cycles a row's status and registers it before updating the row. The details
 * command opens the create page for that row.
 */
using System.Globalization;
using CommunityToolkit.Mvvm.Input;
using LanreRix.UI.BaseClasses.ComponentModel;
using Galbemex.Wfm.LanreRix.Logic.Availability;
using Galbemex.Wfm.LanreRix.Logic.Availability.Enums;
using Galbemex.Wfm.LanreRix.Logic.Availability.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.Pages.Calendar.Services.Navigation;

namespace LanreRix.UI.Pages.Availability.ViewModels;

/// <summary>
///     My availability calendar: for the selected date, the availability of each day type; a tap on a day type's
///     availability registers the next one (undecided, available, unavailable).
/// </summary>
public sealed class AvailabilityCalendarViewModel : AppPageViewModel
{
    /// <summary>
    /// These three day types are always listed, even with nothing registered, so every date offers
    /// at least day, evening and night rows.
    /// </summary>
    private static readonly AvailabilityDayType[] _DayTypes = { AvailabilityDayType.Day, AvailabilityDayType.Evening, AvailabilityDayType.Night };

    private readonly IAvailabilityService _AvailabilityService;
    private readonly ICalendarNavigationService _CalendarNavigationService;
    private readonly IProperty<DateTime> _SelectedDate;
    private readonly IProperty<DateTime> _MinimumDate;
    private readonly IProperty<DateTime> _MaximumDate;
    private readonly IListProperty<AvailabilityDayTypeViewModel> _CalendarDays;
    private readonly IReadableProperty<string> _PageTitle;
    private readonly IReadableProperty<string> _TodayIcon;

    public AvailabilityCalendarViewModel(IAvailabilityService availabilityService, ICalendarNavigationService calendarNavigationService)
        : base(null)
    {
        _AvailabilityService = availabilityService ?? throw new ArgumentNullException(nameof(availabilityService));
        _CalendarNavigationService = calendarNavigationService ?? throw new ArgumentNullException(nameof(calendarNavigationService));

        _SelectedDate = Property(nameof(SelectedDate), DateTime.Today);
        _MinimumDate = Property(nameof(MinimumDate), DateTime.Today);
        _MaximumDate = Property(nameof(MaximumDate), DateTime.Today.AddYears(1));
        _CalendarDays = List<AvailabilityDayTypeViewModel>(nameof(CalendarDays));
        _PageTitle = Computed(nameof(PageTitle), () => _SelectedDate.Value.ToString("D", CultureInfo.CurrentCulture));
        // Uses today's day of month, not the selected date's: on the 7th the name is
        // calendar_today_7_24px.png.
        _TodayIcon = Computed(nameof(TodayIcon), () => $"calendar_today_{DateTime.Today.Day}_24px.png");

        GoToTodayCommand = Command(nameof(GoToTodayCommand), () => SelectedDate = DateTime.Today);
        AvailabilityCommand = new AsyncRelayCommand<AvailabilityDayTypeViewModel>(AvailabilityCommandActionAsync);
        NavigateToDetailsCommand = new AsyncRelayCommand<AvailabilityDayTypeViewModel>(
            dayType => _CalendarNavigationService.NavigateToCreateAvailabilityPage(OwnerContext, dayType.Date, dayType));

        WhenChanged(_SelectedDate, async () => await RefreshAsync());
    }

    public string PageTitle => _PageTitle.Value;

    public string TodayIcon => _TodayIcon.Value;

    public DateTime SelectedDate
    {
        get => _SelectedDate.Value;
        // Strips the time of day. The refresh depends on this when it compares each availability's
        // date with this value.
        set => _SelectedDate.Value = value.Date;
    }

    public DateTime MinimumDate
    {
        get => _MinimumDate.Value;
        set => _MinimumDate.Value = value;
    }

    public DateTime MaximumDate
    {
        get => _MaximumDate.Value;
        set => _MaximumDate.Value = value;
    }

    public IList<AvailabilityDayTypeViewModel> CalendarDays => _CalendarDays;

    public ICommand GoToTodayCommand { get; }

    public System.Windows.Input.ICommand AvailabilityCommand { get; }

    public System.Windows.Input.ICommand NavigateToDetailsCommand { get; }

    public override Task OnViewModelAssigned() => RefreshAsync();

    public override async void OnPageAppearing()
    {
        await RefreshAsync();
    }

    protected override async void OnDataRefreshRequest(RefreshRequestReason refreshRequestReason)
    {
        await RefreshAsync();
    }

    private async Task RefreshAsync()
    {
        await ProgressScopeAsync(async () =>
        {
            var date = SelectedDate;
            // Requests the range from the date to the next day, then keeps only entries on this
            // exact date and drops the NotInUse type. A null service result becomes an empty list.
            var availabilities = (await _AvailabilityService.GetAvailabilitiesAsync(date, date.AddDays(1), CancellationToken.None))
                ?.Where(availability => availability.Date.Date == date && availability.DayType != AvailabilityDayType.NotInUse)
                .ToList() ?? new List<AvailabilityModel>();

            // Builds one row per distinct day type: the three fixed types first, then any other
            // returned types in order. For example, Day and Oncall registered give Day, Evening,
            // Night, Oncall. A type with no entry gets Undecided and no comment; if two entries
            // share a type, the first wins.
            var dayTypes = _DayTypes
                .Concat(availabilities.Select(availability => availability.DayType))
                .Distinct()
                .Select(dayType =>
                {
                    var availability = availabilities.FirstOrDefault(model => model.DayType == dayType);
                    return new AvailabilityDayTypeViewModel(date, dayType, availability?.Status ?? AvailabilityStatus.Undecided, availability?.Comment);
                })
                .ToList();

            // The list is cleared and refilled rather than replaced, so bindings keep the same
            // CalendarDays instance.
            _CalendarDays.Clear();
            _CalendarDays.AddRange(dayTypes);
        });
    }

    private async Task AvailabilityCommandActionAsync(AvailabilityDayTypeViewModel dayType)
    {
        // Cycles Undecided to Available to Unavailable, and any other status back to Undecided.
        var status = dayType.Availability switch
        {
            AvailabilityStatus.Undecided => AvailabilityStatus.Available,
            AvailabilityStatus.Available => AvailabilityStatus.Unavailable,
            _ => AvailabilityStatus.Undecided
        };

        await ProgressScopeAsync(() => _AvailabilityService.RegisterAvailabilityAsync(
            new[] { new AvailabilityRegistrationModel(dayType.Date, dayType.DayType, status, dayType.Comment) }));
        // The row changes only after the registration call returns. The registration resends the
        // row's existing comment.
        dayType.Availability = status;
    }
}
