using Galbemex.Wfm.LanreRix.Logic.Common.Models;
using Galbemex.Wfm.LanreRix.Logic.Extra;
using Galbemex.Wfm.LanreRix.Logic.Extra.Enums;
using Galbemex.Wfm.LanreRix.Logic.Extra.Models;
using LanreRix.Tests.Start;
using LanreRix.UI.Pages.Absence.ViewModels;
using LanreRix.UI.Pages.Calendar.ViewModels;
using LanreRix.UI.Pages.CalendarDetails.ViewModels;
using LanreRix.UI.Pages.Callouts.ViewModels;
using LanreRix.UI.Pages.Common.Models;
using LanreRix.UI.Pages.Extra.ViewModels;
using LanreRix.UI.Pages.YesPlease.ViewModels;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.StandIn;

namespace LanreRix.Tests.Calendar;

/// <summary>The calendar jobs in demo mode, as the user does them from the shell's calendar pages.</summary>
[Collection(AppCollection.Name)]
public class CalendarJobTests
{
    /// <summary>
    /// Opens the first listed event whose kind matches the detail page T.
    /// </summary>
    private static T Open<T>(TestApp app, CalendarViewModelBase calendar) where T : class
        => Open<T>(app, calendar, calendar.ListViewEvents.First(MatchesPage<T>));

    /// <summary>
    /// Maps a detail page's view model to the event kind that opens it. Any other T matches
    /// nothing, so First throws. Only a vacant shift without a yes-please opens the create page.
    /// </summary>
    private static bool MatchesPage<T>(IEventViewModel eventViewModel) => typeof(T).Name switch
    {
        nameof(PlannedShiftViewModel) => eventViewModel is PlannedShiftEventViewModel,
        nameof(AbsenceRequestDetailViewModel) => eventViewModel is AbsenceRequestEventViewModel,
        nameof(PlannedAbsenceDetailViewModel) => eventViewModel is PlannedAbsenceEventViewModel,
        nameof(ExtraRequestDetailViewModel) => eventViewModel is ExtraRequestEventViewModel,
        nameof(CreateYesPleaseRequestViewModel) => eventViewModel is AvailableShiftEventViewModel { YesPlease: false },
        _ => false
    };

    private static T Open<T>(TestApp app, CalendarViewModelBase calendar, IEventViewModel eventViewModel) where T : class
    {
        calendar.GoToEventDetailsPageCommand.Execute(eventViewModel);
        // Navigation is asynchronous, so the page is taken only once its BindingContext is a T.
        app.Until(() => app.Shell.CurrentPage!.BindingContext is T);
        return app.Page<T>();
    }

    private static MyShiftsCalendarViewModel Connect(TestApp app, WebApplication server)
    {
        app.Connect(server);
        return MyShifts(app);
    }

    private static MyShiftsCalendarViewModel MyShifts(TestApp app)
    {
        // The "//" route replaces the navigation stack. The list loads asynchronously, so the test
        // waits for planned shifts.
        var calendar = app.GoTo<MyShiftsCalendarViewModel>("//MyShiftsCalendarPage");
        app.Until(() => calendar.ListViewEvents.OfType<PlannedShiftEventViewModel>().Any());
        return calendar;
    }

    [Fact]
    public void My_shifts_show_the_demo_days_scenarios_and_move_by_day()
    {
        using var app = new TestApp();
        var calendar = MyShifts(app);

        Assert.Contains(calendar.ListViewEvents, p => p is PlannedAbsenceEventViewModel);
        Assert.Contains(calendar.ListViewEvents, p => p is AbsenceRequestEventViewModel);
        Assert.Contains(calendar.ListViewEvents, p => p is ExtraRequestEventViewModel);
        // My shifts never lists vacant shifts.
        Assert.DoesNotContain(calendar.ListViewEvents, p => p is AvailableShiftEventViewModel);
        var loaded = calendar.ListViewEvents.Count;
        calendar.RemainingItemsThresholdReachedCommand.Execute();
        // The threshold command loads the next part of the list, so the count must grow.
        app.Until(() => calendar.ListViewEvents.Count > loaded);

        // ToggleViewCommand flips between the views, so it runs only when the day view is hidden.
        if (!calendar.IsDayViewVisible)
        {
            calendar.ToggleViewCommand.Execute();
        }

        calendar.NextDayCommand.Execute();
        // SelectedDate changes at once, but the day's events load later, hence the wait below.
        Assert.Equal(DateTime.Today.AddDays(1), calendar.SelectedDate);
        // All is true on an empty list, so this wait also ends while the day view has no events.
        app.Until(() => calendar.DayViewEvents.All(p => p.DisplayDate.Date == DateTime.Today.AddDays(1)));
        calendar.GoToTodayCommand.Execute();
        Assert.Equal(DateTime.Today, calendar.SelectedDate);

        var prompted = DateTime.Today.AddDays(20);
        // Phone.Answer is static and answers the date prompt with yyyy-MM-dd text. The finally
        // block resets it so that later tests get no answer.
        Phone.Answer = _ => prompted.ToString("yyyy-MM-dd");
        try
        {
            calendar.PromptDateSelectionCommand.Execute();
            app.Until(() => calendar.SelectedDate == prompted);

            var extra = calendar.ListViewEvents.OfType<ExtraRequestEventViewModel>().First(p => p.IsActive);
            Phone.Answer = _ => extra.DisplayDate.ToString("yyyy-MM-dd");
            calendar.PromptDateSelectionCommand.Execute();
            // Prompting for the extra request's date must bring that request into the day view.
            app.Until(() => calendar.DayViewEvents.Any(p => p.UniqueKey.Equals(extra.UniqueKey)));
        }
        finally
        {
            Phone.Answer = null;
        }
    }

    [Fact]
    public void A_several_day_vacation_is_listed_on_each_of_its_days()
    {
        using var app = new TestApp();
        var calendar = MyShifts(app);
        var vacation = calendar.ListViewEvents.OfType<PlannedAbsenceEventViewModel>().First(p => p.IsAllDayEvent && p.End > p.Start);

        // An all-day absence is listed once per day, Start to End inclusive. Start on the 10th and
        // End on the 12th gives (End - Start).Days + 1 = 3 entries: the 10th, 11th and 12th.
        Assert.Equal(
            Enumerable.Range(0, (vacation.End - vacation.Start).Days + 1).Select(days => vacation.Start.AddDays(days)),
            calendar.ListViewEvents.Where(p => p.UniqueKey.Equals(vacation.UniqueKey)).Select(p => p.DisplayDate));
    }

    [Fact]
    public void Tasks_available_and_all_shifts_show_their_events()
    {
        using var app = new TestApp();

        var tasks = app.GoTo<MyTasksCalendarViewModel>("//TasksCalendarPage");
        app.Until(() => !tasks.IsWorking && tasks.ListViewEvents.Any());
        // The tasks page lists no planned shifts.
        Assert.DoesNotContain(tasks.ListViewEvents, p => p is PlannedShiftEventViewModel);

        var available = app.GoTo<AvailableShiftsCalendarViewModel>("//AvailableShiftsPage");
        app.Until(() => available.ListViewEvents.OfType<AvailableShiftEventViewModel>().Any());

        var all = app.GoTo<AllShiftsCalendarViewModel>("AllShiftsPage");
        app.Until(() => all.ListViewEvents.OfType<AvailableShiftEventViewModel>().Any() && all.ListViewEvents.OfType<PlannedShiftEventViewModel>().Any());
    }

    [Fact]
    public void A_tapped_event_opens_its_details()
    {
        using var app = new TestApp();
        var calendar = MyShifts(app);

        var shift = Open<PlannedShiftViewModel>(app, calendar);
        Assert.False(string.IsNullOrEmpty(shift.Title));
        // The test goes back to the calendar before opening the next event from its list.
        app.Run(() => app.Shell.GoToAsync(".."));

        var absence = Open<PlannedAbsenceDetailViewModel>(app, calendar);
        Assert.False(string.IsNullOrEmpty(absence.AbsenceGroupType80PxIcon));
    }

    [Fact]
    public async Task The_on_call_shift_from_the_server_opens_its_callout_and_its_callout_request_is_edited_and_deleted()
    {
        await using var server = TestApp.StartServer();
        using var app = new TestApp(demo: false);
        var calendar = Connect(app, server);

        var shift = Open<PlannedShiftViewModel>(app, calendar, calendar.ListViewEvents.OfType<PlannedShiftEventViewModel>().First(p => p.IsCalloutAvailable));
        // Single requires the on-call shift to carry exactly one planned callout; the same holds
        // for the callout request below.
        shift.GoToEventDetailsPageCommand.Execute(shift.Callouts.OfType<PlannedCalloutEventViewModel>().Single());
        app.Until(() => app.Shell.CurrentPage!.BindingContext is PlannedCalloutDetailViewModel);
        app.Run(() => app.Shell.GoToAsync(".."));

        shift.GoToEventDetailsPageCommand.Execute(shift.Callouts.OfType<CalloutRequestEventViewModel>().Single());
        // The page is shown before its reason codes are loaded, so the test waits for the selected
        // one.
        app.Until(() => app.Shell.CurrentPage!.BindingContext is CalloutRequestDetailViewModel { SelectedReasonCode: not null });
        var detail = app.Page<CalloutRequestDetailViewModel>();
        detail.EditRequestCommand.Execute();
        app.Until(() => app.Shell.CurrentPage!.BindingContext is CalloutRequestEditViewModel { IsWorking: false, SelectedReasonCode: not null });
        var edit = app.Page<CalloutRequestEditViewModel>();
        Assert.Equal(detail.SelectedReasonCode!.Key, edit.SelectedReasonCode!.Key);
        // A different reason and an end one hour later make the update visible on both sides.
        edit.SelectedReasonCode = edit.ReasonCodes.First(p => p.Key != detail.SelectedReasonCode.Key);
        edit.ToTime = edit.ToTime!.Value.Add(TimeSpan.FromHours(1));
        edit.UpdateRequestCommand.Execute();
        // The update returns to the shift page, whose callout must carry the new end.
        app.Until(() => app.Shell.CurrentPage!.BindingContext == shift && shift.Callouts.OfType<CalloutRequestEventViewModel>().Any(p => p.End == edit.End));

        shift.GoToEventDetailsPageCommand.Execute(shift.Callouts.OfType<CalloutRequestEventViewModel>().Single());
        app.Until(() => app.Shell.CurrentPage!.BindingContext is CalloutRequestDetailViewModel { SelectedReasonCode: not null });
        // The reopened detail must show the reason chosen in the edit.
        Assert.Equal(edit.SelectedReasonCode.Key, app.Page<CalloutRequestDetailViewModel>().SelectedReasonCode!.Key);
        app.Page<CalloutRequestDetailViewModel>().DeleteRequestCommand.Execute();
        app.Until(() => app.Shell.CurrentPage!.BindingContext == shift && !shift.Callouts.OfType<CalloutRequestEventViewModel>().Any());
    }

    [Fact]
    public async Task A_vacant_shifts_remark_shows_beside_the_users_comment_and_a_yes_please_from_the_server_is_updated()
    {
        await using var server = TestApp.StartServer();
        using var app = new TestApp(demo: false);
        Connect(app, server);
        var calendar = app.GoTo<AvailableShiftsCalendarViewModel>("//AvailableShiftsPage");
        // The server's seed has a vacant shift that already has a yes-please.
        app.Until(() => calendar.ListViewEvents.OfType<AvailableShiftEventViewModel>().Any(p => p.YesPlease));
        var shift = calendar.ListViewEvents.OfType<AvailableShiftEventViewModel>().First(p => p.YesPlease);

        // Open picks a shift without a yes-please: its remark shows and the user's comment is
        // still empty.
        var create = Open<CreateYesPleaseRequestViewModel>(app, calendar);
        Assert.Equal((true, "Extra hands needed", null), (create.HasRemark, create.Remark, create.Comment));
        create.NavigateBackCommand.Execute();
        var details = Open<YesPleaseRequestDetailsViewModel>(app, calendar, shift);
        // On the shift with a yes-please, the details page has no remark, only the user's comment.
        Assert.Equal((false, "I can take it"), (details.HasRemark, details.Comment));
        details.Comment = "from nine only";
        details.UpdateRequestCommand.Execute();
        app.Until(() => calendar.ListViewEvents.OfType<AvailableShiftEventViewModel>().Any(p => p.UniqueKey.Equals(shift.UniqueKey) && p.YesPleaseComment == "from nine only"));
    }

    [Fact]
    public void An_absence_request_is_created_and_shown_with_its_details()
    {
        // The demo's absence data service changes and deletes no requests; editing and deleting go to the server.
        using var app = new TestApp();
        var calendar = MyShifts(app);
        var date = DateTime.Today.AddDays(3);
        // The local function counts again on each call, so the wait below sees the new request.
        int Requests() => calendar.ListViewEvents.OfType<AbsenceRequestEventViewModel>().Count(p => p.DisplayDate == date);
        var before = Requests();

        calendar.NavigateToAbsencePageCommand.Execute();
        app.Until(() => app.Shell.CurrentPage!.BindingContext is CreateAbsenceRequestViewModel { AbsenceCodes.Count: > 0 });
        var create = app.Page<CreateAbsenceRequestViewModel>();
        create.FromDate = date;
        // A code with no child requirement and no required property can be saved with only a date
        // and a comment.
        create.SelectedAbsenceCode = create.AbsenceCodes.First(p => p.ChildRequirement is null && !p.AbsenceProperties.Any(a => a.IsRequired));
        create.Comment = "dentist";
        create.CreateRequestCommand.Execute();
        app.Until(() => Requests() == before + 1);

        var detail = Open<AbsenceRequestDetailViewModel>(app, calendar, calendar.ListViewEvents.OfType<AbsenceRequestEventViewModel>().Last(p => p.DisplayDate == date));
        // A new request starts out unprocessed and ends on the chosen date.
        Assert.Equal(RequestStatus.Unprocessed, detail.Status);
        Assert.Equal(date, detail.AbsenceInterval.End.Date);
    }

    [Fact]
    public async Task An_absence_request_is_edited_and_deleted_on_the_server()
    {
        await using var server = TestApp.StartServer();
        using var app = new TestApp(demo: false);
        var calendar = Connect(app, server);
        var request = calendar.ListViewEvents.OfType<AbsenceRequestEventViewModel>().First();
        // The end is kept before the edit to check the added hour against it.
        var end = request.End;
        // The event is found by its UniqueKey on each call, not kept, so the check reads the list
        // as it is after each change.
        AbsenceRequestEventViewModel? Request() => calendar.ListViewEvents.OfType<AbsenceRequestEventViewModel>().FirstOrDefault(p => p.UniqueKey.Equals(request.UniqueKey));

        var detail = Open<AbsenceRequestDetailViewModel>(app, calendar, request);
        detail.EditAbsenceRequestCommand.Execute();
        app.Until(() => app.Shell.CurrentPage!.BindingContext is EditAbsenceRequestViewModel { SelectedAbsenceCode: not null, IsWorking: false });
        var edit = app.Page<EditAbsenceRequestViewModel>();
        edit.ToTime = edit.ToTime!.Value.Add(TimeSpan.FromHours(1));
        edit.Comment = "dentist and x-ray";
        edit.EditRequestCommand.Execute();
        app.Until(() => Request() is { RequestComment: "dentist and x-ray" } edited && edited.End == end.AddHours(1));

        detail = Open<AbsenceRequestDetailViewModel>(app, calendar, Request()!);
        detail.DeleteAbsenceRequestCommand.Execute();
        app.Until(() => Request() is null);
    }

    [Fact]
    public async Task An_extra_request_is_created_opened_edited_and_deleted_on_the_server()
    {
        // The demo's extra data service answers no created or edited request, so the job runs against the server.
        await using var server = TestApp.StartServer();
        using var app = new TestApp(demo: false);
        var calendar = Connect(app, server);
        var date = DateTime.Today.AddDays(8);
        // SingleOrDefault throws if the date holds more than one extra request. The date starts
        // empty, so the one found is the created one.
        ExtraRequestEventViewModel? Request() => calendar.ListViewEvents.OfType<ExtraRequestEventViewModel>().SingleOrDefault(p => p.DisplayDate == date);
        Assert.Null(Request());

        calendar.NavigateToExtraPageCommand.Execute();
        app.Until(() => app.Shell.CurrentPage!.BindingContext is CreateExtraRequestViewModel { ReasonCodes.Count: > 0 });
        var create = app.Page<CreateExtraRequestViewModel>();
        // Saving stays disabled until the date, the reason and the times are set.
        Assert.False(create.IsSaveButtonEnabled);
        create.Date = date;
        create.SelectedReasonCode = create.ReasonCodes[0];
        create.FromTime = TimeSpan.FromHours(8);
        create.ToTime = TimeSpan.FromHours(12);
        create.CreateRequestCommand.Execute();
        app.Until(() => Request() is not null);

        var detail = Open<ExtraRequestDetailViewModel>(app, calendar, Request()!);
        detail.EditRequestCommand.Execute();
        app.Until(() => app.Shell.CurrentPage!.BindingContext is EditExtraRequestViewModel { FromTime: not null });
        var edit = app.Page<EditExtraRequestViewModel>();
        // From 22:00 to 13:00 runs past midnight. The break 23:30–00:30 does too, and is saved as
        // date 23:30 to date + 1 day 00:30.
        edit.FromTime = TimeSpan.FromHours(22);
        edit.ToTime = TimeSpan.FromHours(13);
        (edit.BreakStartTime, edit.BreakEndTime) = (new TimeSpan(23, 30, 0), new TimeSpan(0, 30, 0));
        edit.EditRequestCommand.Execute();
        // Saving returns to the detail page, the same view model, which must show the new end.
        app.Until(() => app.Shell.CurrentPage!.BindingContext is ExtraRequestDetailViewModel && detail.ToTime == TimeSpan.FromHours(13));
        ExtraRequestModel? saved = null;
        // The pause times are read from the service to compare them as full DateTimes with their
        // days.
        app.Run(async () => saved = await app.Services.GetRequiredService<IExtraService>().GetExtraRequestAsync(Request()!.UniqueKey.Key, CancellationToken.None));
        Assert.Equal((date.AddHours(23.5), date.AddDays(1).AddHours(0.5)), (saved!.PauseFromTime, saved.PauseToTime));

        detail.DeleteRequestCommand.Execute();
        // Deleting returns to my shifts, where the date is empty again.
        app.Until(() => app.Shell.CurrentPage!.BindingContext is MyShiftsCalendarViewModel && Request() is null);
    }

    [Fact]
    public async Task The_edit_pages_open_with_the_requests_codes()
    {
        await using var server = TestApp.StartServer();
        using var app = new TestApp(demo: false);
        var calendar = Connect(app, server);

        Open<AbsenceRequestDetailViewModel>(app, calendar).EditAbsenceRequestCommand.Execute();
        app.Until(() => app.Shell.CurrentPage!.BindingContext is EditAbsenceRequestViewModel { IsWorking: false });
        app.Run(() => Task.Delay(500));
        // The edit page must preselect the request's own code, "300" here and "31" and "61" below.
        Assert.Equal("300", app.Page<EditAbsenceRequestViewModel>().SelectedAbsenceCode?.AbsenceCodeCode);

        // "../.." leaves both the edit page and the detail page.
        app.Run(() => app.Shell.GoToAsync("../.."));
        Open<ExtraRequestDetailViewModel>(app, calendar).EditRequestCommand.Execute();
        app.Until(() => app.Shell.CurrentPage!.BindingContext is EditExtraRequestViewModel { IsWorking: false });
        app.Run(() => Task.Delay(500));
        var extra = app.Page<EditExtraRequestViewModel>();
        Assert.Equal(("31", "61"), (extra.SelectedReasonCode?.Key, extra.SelectedShiftCode?.Key));
    }

    [Fact]
    public void The_extra_requests_project_list_follows_the_department()
    {
        using var app = new TestApp();
        MyShifts(app).NavigateToExtraPageCommand.Execute();
        app.Until(() => app.Shell.CurrentPage!.BindingContext is CreateExtraRequestViewModel { IsWorking: false });
        var create = app.Page<CreateExtraRequestViewModel>();
        // The default department does not use projects: the selection is hidden and the list is
        // empty.
        Assert.Equal((ProjectVisibility.NotUsed, false, 0), (create.SelectedDepartment!.ProjectVisibility, create.IsProjectSelectionVisible, create.Projects.Count));

        // A department with optional projects loads them and shows the selection.
        create.SelectedDepartment = create.Departments.First(p => p.ProjectVisibility == ProjectVisibility.Optional);
        app.Until(() => create.Projects.Count > 0);
        Assert.True(create.IsProjectSelectionVisible);
    }

    [Fact]
    public void A_callout_request_is_registered_on_the_on_call_shift()
    {
        using var app = new TestApp();
        var calendar = MyShifts(app);
        var onCall = calendar.ListViewEvents.OfType<PlannedShiftEventViewModel>().First(p => p.IsCalloutAvailable);
        var shift = Open<PlannedShiftViewModel>(app, calendar, onCall);
        // Registration is offered only once the shift page has checked for it, so the test waits.
        app.Until(() => shift.IsCalloutRegistrationAvailable);
        shift.RegisterCalloutCommand.Execute();
        app.Until(() => app.Shell.CurrentPage!.BindingContext is CalloutRequestCreationViewModel { IsWorking: false });
        var create = app.Page<CalloutRequestCreationViewModel>();
        create.Comment = "called in";
        create.SendRequestCommand.Execute();

        // Sending returns to the shift page.
        app.Until(() => app.Shell.CurrentPage!.BindingContext is PlannedShiftViewModel);
    }

    [Fact]
    public void Yes_please_is_given_to_a_vacant_shift_and_withdrawn()
    {
        using var app = new TestApp();
        var calendar = app.GoTo<AvailableShiftsCalendarViewModel>("//AvailableShiftsPage");
        app.Until(() => calendar.ListViewEvents.OfType<AvailableShiftEventViewModel>().Any(p => !p.YesPlease));
        var shift = calendar.ListViewEvents.OfType<AvailableShiftEventViewModel>().First(p => !p.YesPlease);

        var create = Open<CreateYesPleaseRequestViewModel>(app, calendar, shift);
        create.Comment = "I can take it";
        create.SendRequestCommand.Execute();
        // The yes-please must show on the same shift, matched by UniqueKey.
        app.Until(() => calendar.ListViewEvents.OfType<AvailableShiftEventViewModel>().Any(p => p.UniqueKey.Equals(shift.UniqueKey) && p.YesPlease));

        // The shift now has a yes-please, so opening it leads to the details page instead of the
        // create page.
        var details = Open<YesPleaseRequestDetailsViewModel>(app, calendar, calendar.ListViewEvents.OfType<AvailableShiftEventViewModel>().First(p => p.UniqueKey.Equals(shift.UniqueKey)));
        details.DeleteRequestCommand.Execute();
        app.Until(() => calendar.ListViewEvents.OfType<AvailableShiftEventViewModel>().Any(p => p.UniqueKey.Equals(shift.UniqueKey) && !p.YesPlease));
    }
}
