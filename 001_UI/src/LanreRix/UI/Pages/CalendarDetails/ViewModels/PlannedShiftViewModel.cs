/*
 * Backs the planned shift detail page. It shows the shift's fields and lists the callouts and
 * callout requests linked to the shift, read from a shared calendar event list. Its commands open
 * the callout request creation page, the absence request creation page, or the detail page of a
 * listed callout. Both registration commands stay unavailable until OnViewModelAssigned has
 * checked the shift, the feature settings, page availability and departments, and set their flags.
 * The performed-operations callback is passed on to both creation pages and to the callout request
 * detail page, but not to the planned callout detail page.
 */
using CommunityToolkit.Mvvm.Input;
using System.Collections.Generic;
using Galbemex.Wfm.LanreRix.Logic.Config;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.Services.Availability;
using LanreRix.UI.BaseClasses.ComponentModel;
using LanreRix.UI.Pages.Calendar.DomainModels;
using LanreRix.UI.Pages.Calendar.EventOperations;
using LanreRix.UI.Pages.Calendar.Models;
using LanreRix.UI.Pages.Calendar.Services.Navigation;
using LanreRix.UI.Pages.Common.Models;

namespace LanreRix.UI.Pages.CalendarDetails.ViewModels;

/// <summary>
///     A planned shift with its callouts and callout requests; from it an absence request or, on an on-call shift, a
///     callout request is registered.
/// </summary>
public sealed class PlannedShiftViewModel : AppPageViewModel, IEventPageViewModel
{
    private readonly IPageAvailability _PageAvailability;
    private readonly IConfigService _ConfigService;
    private readonly IAbsenceNavigationService _AbsenceNavigationService;
    private readonly ICalloutNavigationService _CalloutNavigationService;
    private readonly AbsenceDomainModel _AbsenceDomainModel;
    /// <summary>
    /// Held by reference, so filtering on read reflects the list's current content rather than a
    /// copy taken at construction.
    /// </summary>
    private readonly IListProperty<IEventViewModel> _CalendarEvents;
    private readonly Action<IEnumerable<CalendarEventOperation>> _PerformedOperations;
    private readonly IProperty<bool> _IsCalloutRegistrationAvailable;
    private readonly IProperty<bool> _IsAbsenceRegistrationAvailable;

    public PlannedShiftViewModel(
        IOwnerContext ownerContext,
        IPageAvailability pageAvailability,
        PlannedShiftEventViewModel plannedShift,
        IConfigService configService,
        IAbsenceNavigationService absenceNavigationService,
        ICalloutNavigationService calloutNavigationService,
        AbsenceDomainModel absenceDomainModel,
        IListProperty<IEventViewModel> calendarEvents,
        Action<IEnumerable<CalendarEventOperation>> performedOperations)
        : base(ownerContext)
    {
        _PageAvailability = pageAvailability ?? throw new ArgumentNullException(nameof(pageAvailability));
        PlannedShift = plannedShift ?? throw new ArgumentNullException(nameof(plannedShift));
        _ConfigService = configService ?? throw new ArgumentNullException(nameof(configService));
        _AbsenceNavigationService = absenceNavigationService ?? throw new ArgumentNullException(nameof(absenceNavigationService));
        _CalloutNavigationService = calloutNavigationService ?? throw new ArgumentNullException(nameof(calloutNavigationService));
        _AbsenceDomainModel = absenceDomainModel ?? throw new ArgumentNullException(nameof(absenceDomainModel));
        _CalendarEvents = calendarEvents ?? throw new ArgumentNullException(nameof(calendarEvents));
        _PerformedOperations = performedOperations ?? throw new ArgumentNullException(nameof(performedOperations));

        // Both flags start false, so the registration commands' can-execute predicates return
        // false until OnViewModelAssigned has finished its checks.
        _IsCalloutRegistrationAvailable = Property("IsCalloutRegistrationAvailable", false);
        _IsAbsenceRegistrationAvailable = Property("IsAbsenceRegistrationAvailable", false);

        // The registration commands get a can-execute predicate; the details command below has
        // none and takes the tapped event as its parameter.
        RegisterCalloutCommand = Command("RegisterCalloutCommand", RegisterCalloutAsync, () => IsCalloutRegistrationAvailable);
        RegisterAbsenceCommand = Command("RegisterAbsenceCommand", RegisterAbsenceAsync, () => IsAbsenceRegistrationAvailable);
        GoToEventDetailsPageCommand = new AsyncRelayCommand<IEventViewModel>(GoToEventDetailsPageAsync);
    }

    public PlannedShiftEventViewModel PlannedShift { get; }

    public ICommand RegisterCalloutCommand { get; }
    public ICommand RegisterAbsenceCommand { get; }
    public System.Windows.Input.ICommand GoToEventDetailsPageCommand { get; }

    public string Title => PlannedShift.Title;
    public DateTime Start => PlannedShift.Start;
    public DateTime End => PlannedShift.End;
    /// <summary>
    /// Only the clock time is kept, so a shift past midnight shows a ToTime earlier than its
    /// FromTime, e.g. 22:00 to 06:00.
    /// </summary>
    public TimeSpan FromTime => Start.TimeOfDay;
    public TimeSpan ToTime => End.TimeOfDay;
    public string Location => PlannedShift.Location;
    public string ShiftCategory => PlannedShift.ShiftCategory;
    public string Comment => PlannedShift.Comment;
    /// <summary>
    /// A comment of only whitespace counts as no comment.
    /// </summary>
    public bool HasComment => !string.IsNullOrWhiteSpace(Comment);
    public bool IsCalloutRegistrationAvailable => _IsCalloutRegistrationAvailable.Value;
    public bool IsAbsenceRegistrationAvailable => _IsAbsenceRegistrationAvailable.Value;

    /// <summary>
    ///     The callouts and callout requests on this shift.
    /// </summary>
    public List<IEventViewModel> Callouts => _CalendarEvents
        .Where(p => p is PlannedCalloutEventViewModel or CalloutRequestEventViewModel && p.ParentKeys.Contains(PlannedShift.UniqueKey.Key))
        .DistinctBy(p => p.UniqueKey)
        .OrderBy(p => p.Start)
        .ToList();

    /// <summary>
    /// Runs inside a progress scope. Callout registration needs the shift's own flag and the page
    /// availability check. Absence registration also needs the feature setting, where missing
    /// settings count as off, and at least one department from the absence domain model. The
    /// &amp;&amp; chains short-circuit, so a false shift flag skips the availability calls and the
    /// department lookup.
    /// </summary>
    public override Task OnViewModelAssigned() => ProgressScopeAsync(async () =>
    {
        var featureSettings = await _ConfigService.GetFeatureSettingsAsync();
        _IsCalloutRegistrationAvailable.Value = PlannedShift.IsCalloutAvailable && await _PageAvailability.CheckCalloutRegistrationAvailability();
        _IsAbsenceRegistrationAvailable.Value = PlannedShift.IsAbsenceRequestAvailable &&
            (featureSettings?.AllowAbsenceRequestRegistration ?? false) &&
            await _PageAvailability.CheckAbsenceRequestAvailability() &&
            (await _AbsenceDomainModel.GetDepartmentModels()).Any();
    });

    /// <summary>
    /// Picks the detail page by the event's runtime type; null or any other type does nothing and
    /// returns a completed task.
    /// </summary>
    private Task GoToEventDetailsPageAsync(IEventViewModel? callout)
    {
        if (callout is PlannedCalloutEventViewModel plannedCallout)
        {
            // Planned callout details get the shift but not the performed-operations callback.
            return _CalloutNavigationService.NavigateToPlannedCalloutDetailPageAsync(OwnerContext, plannedCallout, PlannedShift);
        }

        if (callout is CalloutRequestEventViewModel calloutRequest)
        {
            return _CalloutNavigationService.NavigateToCalloutRequestDetailPageAsync(OwnerContext, calloutRequest, PlannedShift, _PerformedOperations);
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// async void: no caller can await it, and an exception thrown by navigation is not returned to
    /// a caller.
    /// </summary>
    private async void RegisterCalloutAsync()
    {
        await _CalloutNavigationService.NavigateToCalloutRequestCreationPageAsync(OwnerContext, PlannedShift, _PerformedOperations);
    }

    private async void RegisterAbsenceAsync()
    {
        // Prefills the department and the shift's start day at midnight, e.g. a shift starting at
        // 14:00 gives that same day at 00:00.
        var defaultValues = new AbsenceRequestDefaultValues
        {
            DepartmentCode = PlannedShift.DepartmentCode,
            Start = PlannedShift.Start.Date
        };

        await _AbsenceNavigationService.NavigateToCreateAbsenceRequestPage(OwnerContext, defaultValues, _PerformedOperations);
    }
}
