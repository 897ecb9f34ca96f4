using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Logic.Absence.Factories;
using Galbemex.Wfm.LanreRix.Logic.Config;
using Galbemex.Wfm.LanreRix.Logic.Services.BackgroundTask.Tasks;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.BackgroundTask;
using Galbemex.Wfm.Mvvm.Debugging;
using LanreRix.MessageBus.Handlers;
using LanreRix.MessageBus.Handlers.Errors;
using LanreRix.MessageBus.Handlers.Errors.Absence;
using LanreRix.MessageBus.Handlers.Errors.Callout;
using LanreRix.Resources;
using LanreRix.Services.Availability;
using LanreRix.Tests.Backend;
using LanreRix.Tests.Start;
using LanreRix.UI.MainShell;
using LanreRix.UI.MainShell.Factories;
using LanreRix.UI.MainShell.ViewModels;
using LanreRix.UI.Pages.BankList.ViewModels;
using LanreRix.UI.Pages.Colleagues.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.StandIn;

namespace LanreRix.Tests.ShellMenu;

/// <summary>
/// The shell's menu entries follow the features of the demo and of the server; a refused request reaches the user, and
/// so does a server that can't be reached, which is pinged until it answers.
/// </summary>
[Collection(AppCollection.Name)]
public class ShellTests
{
    private static async Task<AppShell> CreateShellAsync(BackendFixture app)
    {
        // PageAvailability is internal to the app, as the app's registrations create it.
        var pageAvailability = (IPageAvailability)ActivatorUtilities.CreateInstance(app.Get<IServiceProvider>(),
            typeof(IPageAvailability).Assembly.GetType("LanreRix.Services.Availability.PageAvailability")!);
        // The shell's view model lives on the UI thread: its work runs there, pumped until the menu is updated.
        var uiThread = new QueueBasedSynchronizationContext();
        var previous = SynchronizationContext.Current;
        SynchronizationContext.SetSynchronizationContext(uiThread);
        try
        {
            var shell = new AppShellFactory(app.Get<IConfigService>(), pageAvailability).Create();
            var update = ((AppShellViewModel)shell.BindingContext).UpdateVisibilityAsync();
            while (!update.IsCompleted)
            {
                uiThread.Run(20);
            }

            await update;
            return shell;
        }
        finally
        {
            SynchronizationContext.SetSynchronizationContext(previous);
        }
    }

    private static string[] Visible(AppShell shell) => shell.Items.Where(i => i.IsVisible).Select(i => i.Route).ToArray();

    public sealed class Demo : IClassFixture<BackendFixture>
    {
        private readonly BackendFixture _App;

        public Demo(BackendFixture app) => _App = app;

        [Fact]
        public async Task The_demo_state_shows_the_entries_of_the_demos_features()
        {
            _App.Get<IAppStates>().CurrentState = AppState.Demo;

            var shell = await CreateShellAsync(_App);

            Assert.Equal(["MyShiftsCalendarPage", "TasksCalendarPage", "AvailableShiftsPage", "AvailabilityCalendarPage", "BankListPage",
                "RequestsPage", "PhoneListPage", "HourListPage", "CustomizedFlexPage", "WorkbookPage", "UserSettingsPage"], Visible(shell));
            var menu = (AppShellViewModel)shell.BindingContext;
            Assert.True(menu.IsCalendarVisible && menu.IsTaskVisible && menu.IsBankVisible && menu.IsWorkbookVisible && menu.IsFlexVisible);
        }
    }

    public sealed class Server : IClassFixture<Server.BanksOffFixture>
    {
        private readonly BanksOffFixture _App;

        public Server(BanksOffFixture app) => _App = app;

        [Fact]
        public async Task An_entry_hides_when_its_feature_is_off_on_the_server()
        {
            var shell = await CreateShellAsync(_App);

            Assert.DoesNotContain("BankListPage", Visible(shell));
            Assert.Contains("PhoneListPage", Visible(shell));
            Assert.Contains("MyShiftsCalendarPage", Visible(shell));
        }

        [Fact]
        public void A_refused_request_reaches_the_user_as_the_error_handlers_alert()
        {
            using var app = new TestApp(demo: false);
            var alerts = new List<PhoneDialog>();
            Phone.DialogShown += alerts.Add;
            using var handler = new ValidationErrorMessageHandler(_App.Get<IBus>(),
                [new OverlapWithExistingCalloutsErrorMessageHandler(), new AbsenceValidationsErrorMessageHandler()]);
            handler.Initialize();
            try
            {
                app.Run(async () =>
                {
                    var absences = await _App.Get<IAbsenceServiceFactory>().Create(CancellationToken.None);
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
            app.Until(() => tasks.HasExistingTask<PingPollTask>());
            Assert.Empty(banks.Banks);

            var server = global::Backend.BackendServer.Start(Path.Combine(AppContext.BaseDirectory, "seed.json"), baseAddress);
            app.Until(() => !tasks.HasExistingTask<PingPollTask>() && banks.Banks.Count > 0);
            app.Run(() => server.DisposeAsync().AsTask());
        }

        private static TestApp StoppedServerApp(out string baseAddress)
        {
            var server = global::Backend.BackendServer.Start(Path.Combine(AppContext.BaseDirectory, "seed.json"));
            var app = new TestApp(demo: false);
            app.Connect(server);
            baseAddress = global::Backend.BackendServer.BaseAddress(server);
            app.Run(() => server.DisposeAsync().AsTask());
            return app;
        }

        public sealed class BanksOffFixture : BackendFixture
        {
            protected override string SeedPath
            {
                get
                {
                    var path = Path.Combine(Path.GetTempPath(), $"seed-banks-off-{Guid.NewGuid():N}.json");
                    File.WriteAllText(path, File.ReadAllText(base.SeedPath).Replace("\"banks\": true", "\"banks\": false"));
                    return path;
                }
            }
        }
    }
}
