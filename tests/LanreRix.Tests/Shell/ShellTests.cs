/*
 * Checks that the shell's visible menu entries follow the demo's features and the server's
 * features. Also checks how server failures reach the user, through dialogs caught on
 * Phone.DialogShown. StoppedServerApp connects an app to a server and then stops that server,
 * handing back its address so a test can start a server there again. The dialog handler is
 * detached in finally, so later tests' apps add nothing to a finished test's list.
 */
using Backend;
using Galbemex.Wfm.LanreRix.Logic.Absence.Factories;
using Galbemex.Wfm.LanreRix.Logic.Services.BackgroundTask.Tasks;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.BackgroundTask;
using LanreRix.Resources;
using LanreRix.Tests.Start;
using LanreRix.UI.Pages.BankList.ViewModels;
using LanreRix.UI.Pages.Colleagues.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.StandIn;

namespace LanreRix.Tests.ShellMenu;

/// <summary>
/// The shell's menu entries follow the features of the demo and of the server; a refused request reaches the user, and
/// so does a server that can't be reached, which is pinged until it answers.
/// </summary>
[Collection(AppCollection.Name)]
public class ShellTests
{
    /// <summary>
    /// Returns the routes of the visible shell items in menu order, so a test can compare both
    /// membership and order.
    /// </summary>
    private static string[] Visible(TestApp app) => app.Shell.Items.Where(i => i.IsVisible).Select(i => i.Route).ToArray();

    [Fact]
    public void The_demo_shows_the_entries_of_the_demos_features()
    {
        using var app = new TestApp();

        string[] entries = ["MyShiftsCalendarPage", "TasksCalendarPage", "AvailableShiftsPage", "AvailabilityCalendarPage", "BankListPage",
            "RequestsPage", "PhoneListPage", "HourListPage", "CustomizedFlexPage", "WorkbookPage", "UserSettingsPage"];
        // Entries appear as the demo's features load, so the test waits until the exact list, in
        // order, matches.
        app.Until(() => Visible(app).SequenceEqual(entries));
    }

    [Fact]
    public async Task An_entry_hides_when_its_feature_is_off_on_the_server()
    {
        await using var server = TestApp.StartServer("\"banks\": true", "\"banks\": false");
        using var app = new TestApp(demo: false);
        app.Connect(server);

        // Waiting for the calendar entry first makes sure the server's features have been applied
        // before the missing banks entry counts as hidden.
        app.Until(() => Visible(app).Contains("MyShiftsCalendarPage") && !Visible(app).Contains("BankListPage"));
        Assert.Contains("PhoneListPage", Visible(app));
    }

    [Fact]
    public async Task A_refused_request_reaches_the_user_as_the_error_handlers_alert()
    {
        await using var server = TestApp.StartServer();
        using var app = new TestApp(demo: false);
        app.Connect(server);
        var alerts = new List<PhoneDialog>();
        Phone.DialogShown += alerts.Add;
        try
        {
            app.Run(async () =>
            {
                var absences = await app.Services.GetRequiredService<IAbsenceServiceFactory>().Create(CancellationToken.None);
                // The server has no such request, so the delete is refused and the error handler
                // shows an alert.
                await absences!.DeleteAbsenceRequestAsync("no-such-request", CancellationToken.None);
            });
            app.Until(() => alerts.Count > 0);
        }
        finally
        {
            Phone.DialogShown -= alerts.Add;
        }

        var alert = Assert.Single(alerts);
        Assert.Equal(AppLocalization.Term_Absence, alert.Title);
        // The alert is titled with the absence term, and its message carries the server's
        // not_found error.
        Assert.Contains("not_found", alert.Message);
    }

    [Fact]
    public void A_stopped_server_shows_one_connection_alert_for_the_pages_that_fail()
    {
        var alerts = new List<PhoneDialog>();
        Phone.DialogShown += alerts.Add;
        try
        {
            using var app = StoppedServerApp(out _);
            app.GoTo<BankListViewModel>("//BankListPage");
            app.GoTo<ColleaguesViewModel>("//PhoneListPage");
            app.Until(() => alerts.Count > 0);
            // A further pumped wait gives the second page's failure time to raise its own alert,
            // which Single then rules out.
            app.Run(() => Task.Delay(500));
        }
        finally
        {
            Phone.DialogShown -= alerts.Add;
        }

        var alert = Assert.Single(alerts);
        Assert.Equal(("Connection problem", "OK"), (alert.Title, alert.Cancel));
    }

    [Fact]
    public void A_stopped_server_is_pinged_until_it_answers_then_the_page_loads()
    {
        using var app = StoppedServerApp(out var baseAddress);
        var tasks = app.Services.GetRequiredService<IBackgroundTaskService>();
        var banks = app.GoTo<BankListViewModel>("//BankListPage");
        // The failed page load starts a ping poll task, and the bank list stays empty in the
        // meantime.
        app.Until(() => tasks.HasExistingTask<PingPollTask>());
        Assert.Empty(banks.Banks);

        var server = TestApp.StartServer(url: baseAddress);
        // Once a server answers at the same address, the poll task ends and the page loads its
        // banks.
        app.Until(() => !tasks.HasExistingTask<PingPollTask>() && banks.Banks.Count > 0);
        app.Run(() => server.DisposeAsync().AsTask());
    }

    /// <summary>
    /// The app keeps the activated account, but that account's address no longer answers.
    /// baseAddress lets a test start a server there again.
    /// </summary>
    private static TestApp StoppedServerApp(out string baseAddress)
    {
        var server = TestApp.StartServer();
        var app = new TestApp(demo: false);
        app.Connect(server);
        baseAddress = server.BaseAddress();
        app.Run(() => server.DisposeAsync().AsTask());
        return app;
    }
}
