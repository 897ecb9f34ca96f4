using Galbemex.Wfm.LanreRix.Logic.BankList;
using Galbemex.Wfm.LanreRix.Logic.Colleagues;
using Galbemex.Wfm.LanreRix.Logic.Colleagues.Models;
using Galbemex.Wfm.LanreRix.Logic.Requests;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.Mvvm.Debugging;
using LanreRix.Services.Settings;
using LanreRix.Tests.Backend;
using LanreRix.Tests.Logic;
using LanreRix.Tests.Start;
using LanreRix.UI.Pages.BankList.ViewModels;
using LanreRix.UI.Pages.Colleagues;
using LanreRix.UI.Pages.Colleagues.ViewModels;
using LanreRix.UI.Pages.Requests;
using LanreRix.UI.Pages.Requests.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.StandIn;

namespace LanreRix.Tests.Lists;

/// <summary>Bank balances, my requests and their messages, the colleague list and calling a colleague, in demo mode.</summary>
[Collection(AppCollection.Name)]
public class ListTests
{
    // The program as the phone starts it, with the demo employer chosen; then the page of the menu entry ROUTE.
    private static async Task<(Shell Shell, T ViewModel)> OpenDemoAsync<T>(string route)
    {
        var app = MauiProgram.CreateMauiApp();
        await app.Services.GetRequiredService<IDemoAccountService>().SelectDemoAccountAsync();
        app.Services.GetRequiredService<IApplication>().CreateWindow(null).Created();
        var shell = Shell.Current;
        await shell.GoToAsync($"//{route}");
        return (shell, Assert.IsType<T>(shell.CurrentPage.BindingContext));
    }

    [Fact]
    public async Task Bank_balances_show_in_their_units()
    {
        var (_, banks) = await OpenDemoAsync<BankListViewModel>("BankListPage");

        Assert.Contains(banks.Banks, b => b.Name == "Avspasering" && b.Balance == "15h 33m" && b.Department == "1000 - Avdeling 1000");
        Assert.Contains(banks.Banks, b => b.Name == "Egendefinert bank (uker)" && b.Balance == "6" && !b.IsLocalBank);
    }

    [Fact]
    public async Task My_requests_follow_the_period_and_a_request_opens_with_its_messages_marked_as_read()
    {
        var (shell, requests) = await OpenDemoAsync<RequestsViewModel>("RequestsPage");
        var count = requests.Requests.Count;
        requests.SelectedDateInterval = requests.DateIntervals[1];
        Assert.True(requests.Requests.Count > count);

        var request = requests.Requests.First(r => r.Title == "Ferie dag");
        requests.GoToDetailsCommand.Execute(request);

        Assert.IsType<RequestDetailPage>(shell.CurrentPage);
        Assert.Equal(["Ingen kommentar", "God tur"], request.Messages.Select(m => m.Message));
        Assert.False(request.IsUnread);
    }

    [Fact]
    public async Task A_colleague_is_found_and_called_or_texted()
    {
        var (shell, colleagues) = await OpenDemoAsync<ColleaguesViewModel>("PhoneListPage");
        var colleague = colleagues.FilteredPhoneListItems.OfType<ColleagueEntryViewModel>().First();
        colleagues.SearchText = colleague.DisplayName.Split(',')[0];
        colleagues.SearchCommand.Execute();
        Assert.All(colleagues.FilteredPhoneListItems.OfType<ColleagueEntryViewModel>(), c => Assert.StartsWith(colleague.LastName, c.DisplayName));

        colleagues.GoToDetailsCommand.Execute(colleague);
        Assert.IsType<ColleagueDetailPage>(shell.CurrentPage);
        colleague.PhoneNumbers[0].StartSmsCommand.Execute(null);
        colleague.PhoneNumbers[1].StartPhoneDialerCommand.Execute(null);

        Assert.Equal(["sms:+4790000000", "tel:+4740000000"], Phone.Opened.TakeLast(2));
    }

    // The view models live on the UI thread: the body runs there, pumped until it ends.
    private static void OnUiThread(Func<Task> body)
    {
        var uiThread = new QueueBasedSynchronizationContext();
        var previous = SynchronizationContext.Current;
        SynchronizationContext.SetSynchronizationContext(uiThread);
        try
        {
            var run = body();
            while (!run.IsCompleted)
            {
                uiThread.Run(20);
            }

            run.GetAwaiter().GetResult();
        }
        finally
        {
            SynchronizationContext.SetSynchronizationContext(previous);
        }
    }

    /// <summary>The same jobs on the view models, with the demo's services as the app registers them.</summary>
    public sealed class Demo : IClassFixture<BackendFixture>
    {
        private readonly BackendFixture _App;

        public Demo(BackendFixture app)
        {
            _App = app;
            _App.Get<IAppStates>().CurrentState = AppState.Demo;
        }

        [Fact]
        public async Task Bank_balances_show_in_their_units()
        {
            var banks = new BankListViewModel(_App.Get<IBankListService>());
            await banks.OnViewModelAssigned();

            Assert.Contains(banks.Banks, b => b.Name == "Avspasering" && b.Balance == "15h 33m" && b.Department == "1000 - Avdeling 1000");
            Assert.Contains(banks.Banks, b => b.Name == "Avspasering" && b.Balance == "-4h 12m");
            Assert.Contains(banks.Banks, b => b.Name == "Egendefinert bank (uker)" && b.Balance == "6" && !b.IsLocalBank);
            Assert.Contains(banks.Banks, b => b.Name == "Ferie 6 dgr/uke" && b.Balance == "13 days");
        }

        [Fact]
        public void My_requests_follow_the_period_and_a_request_opens_with_its_messages_marked_as_read() => OnUiThread(async () =>
        {
            var service = _App.Get<IRequestsService>();
            var requests = new RequestsViewModel(service);
            await requests.OnViewModelAssigned();
            Assert.DoesNotContain(requests.Requests, r => r.Title.StartsWith($"Ferievikar ({DateTime.Today.AddDays(-40):dd.MM.yyyy})"));

            requests.SelectedDateInterval = requests.DateIntervals[1];
            while (requests.IsWorking)
            {
                await Task.Delay(10);
            }

            Assert.Contains(requests.Requests, r => r.Title.StartsWith($"Ferievikar ({DateTime.Today.AddDays(-40):dd.MM.yyyy})"));

            var request = requests.Requests.First(r => r.Title == "Ferie dag");
            await request.OnViewModelAssigned();

            Assert.Equal(["Ingen kommentar", "God tur"], request.Messages.Select(m => m.Message));
            Assert.Equal("Berg, Ola", request.Messages[1].Signature);
            Assert.False(request.IsUnread);
            Assert.False((await service.GetRequestsAsync(DateTime.Today.AddMonths(-1), DateTime.Today, CancellationToken.None)).Single(r => r.Title == "Ferie dag").IsUnread);
        });

        [Fact]
        public async Task A_colleague_is_called_or_texted_on_the_numbers_in_international_form()
        {
            var colleagues = new ColleaguesViewModel(_App.Get<IColleaguesService>());
            await colleagues.OnViewModelAssigned();
            var colleague = colleagues.FilteredPhoneListItems.OfType<ColleagueEntryViewModel>().First();
            var (mobile, work) = (colleague.PhoneNumbers[0], colleague.PhoneNumbers[1]);

            mobile.StartSmsCommand.Execute(null);
            work.StartPhoneDialerCommand.Execute(null);

            Assert.Equal(["sms:+4790000000", "tel:+4740000000"], Phone.Opened.TakeLast(2));
            Assert.Equal("+47 90 00 00 00", mobile.PhoneNumber);
            Assert.True(mobile.CanSendSms && work.CanMakePhoneCall);
        }
    }

    /// <summary>The colleague search: every term must be in the name; quoted words count as one term.</summary>
    public sealed class ColleagueSearch
    {
        [Theory]
        [InlineData("", "Berg, Anne Marie|Berg, Ola |Dahl, Nils |Holm, Anne ")]
        [InlineData("anne", "Berg, Anne Marie|Holm, Anne ")]
        [InlineData("anne berg", "Berg, Anne Marie")]
        [InlineData("\"anne marie\"", "Berg, Anne Marie")]
        [InlineData("\"marie anne\"", "")]
        [InlineData("\"ola", "Berg, Ola ")]
        public async Task Every_term_must_be_found(string search, string found)
        {
            ColleagueModel Colleague(string last, string first, string middle = "") =>
                new() { LastName = last, FirstName = first, MiddleName = middle, MobilePhoneNumber = "90000000", WorkPhoneNumber = string.Empty };
            var service = Fake.Of<IColleaguesService>(m => m.Name == nameof(IColleaguesService.GetColleaguesAsync)
                ? Task.FromResult<IEnumerable<ColleagueModel>?>([Colleague("Holm", "Anne"), Colleague("Berg", "Ola"), Colleague("Berg", "Anne", "Marie"), Colleague("Dahl", "Nils")])
                : null);
            var colleagues = new ColleaguesViewModel(service);
            await colleagues.OnViewModelAssigned();

            colleagues.SearchText = search;
            colleagues.SearchCommand.Execute();

            Assert.Equal(found, string.Join("|", colleagues.FilteredPhoneListItems.OfType<ColleagueEntryViewModel>().Select(c => c.DisplayName)));
        }
    }
}
