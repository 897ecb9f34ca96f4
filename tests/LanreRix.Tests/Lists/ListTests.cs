/*
 * Drives list pages of the demo app: bank balances with their formatting, requests filtered by
 * period and opened with their messages, and the colleague list with search, SMS and dialling. The
 * nested ColleagueSearch class tests the colleague search on its own, feeding a fake colleagues
 * service straight into a view model with no app running.
 */
using Galbemex.Wfm.LanreRix.Logic.Colleagues;
using Galbemex.Wfm.LanreRix.Logic.Colleagues.Models;
using LanreRix.Tests.Logic;
using LanreRix.Tests.Start;
using LanreRix.UI.Pages.BankList.ViewModels;
using LanreRix.UI.Pages.Colleagues;
using LanreRix.UI.Pages.Colleagues.ViewModels;
using LanreRix.UI.Pages.Requests;
using LanreRix.UI.Pages.Requests.ViewModels;
using Microsoft.Maui.StandIn;

namespace LanreRix.Tests.Lists;

/// <summary>Bank balances, my requests and their messages, the colleague list and calling a colleague, in demo mode.</summary>
[Collection(AppCollection.Name)]
public class ListTests
{
    [Fact]
    public void Bank_balances_show_in_their_units()
    {
        using var app = new TestApp();
        // The // prefix makes this an absolute Shell route.
        var banks = app.GoTo<BankListViewModel>("//BankListPage");
        app.Until(() => banks.Banks.Count > 0);

        // Balances show in their bank's unit: hours and minutes, including a negative value, a
        // bare number for the week bank, and days. The same bank name appears twice with different
        // balances and departments.
        Assert.Contains(banks.Banks, b => b.Name == "Avspasering" && b.Balance == "15h 33m" && b.Department == "1000 - Avdeling 1000");
        Assert.Contains(banks.Banks, b => b.Name == "Avspasering" && b.Balance == "-4h 12m");
        Assert.Contains(banks.Banks, b => b.Name == "Egendefinert bank (uker)" && b.Balance == "6" && !b.IsLocalBank);
        Assert.Contains(banks.Banks, b => b.Name == "Ferie 6 dgr/uke" && b.Balance == "13 days");
    }

    [Fact]
    public void My_requests_follow_the_period_and_a_request_opens_with_its_messages_marked_as_read()
    {
        using var app = new TestApp();
        var requests = app.GoTo<RequestsViewModel>("//RequestsPage");
        // A request dated 40 days back lies outside the default period and is expected only after
        // switching to the second date interval.
        var substitute = $"Ferievikar ({DateTime.Today.AddDays(-40):dd.MM.yyyy})";
        app.Until(() => !requests.IsWorking && requests.Requests.Count > 0);
        Assert.DoesNotContain(requests.Requests, r => r.Title.StartsWith(substitute));

        requests.SelectedDateInterval = requests.DateIntervals[1];
        app.Until(() => !requests.IsWorking && requests.Requests.Any(r => r.Title.StartsWith(substitute)));

        var request = requests.Requests.First(r => r.Title == "Ferie dag");
        requests.GoToDetailsCommand.Execute(request);
        // Opening a request is expected to load its messages and mark it read.
        app.Until(() => request.Messages.Count > 0 && !request.IsUnread);

        Assert.IsType<RequestDetailPage>(app.Shell.CurrentPage);
        Assert.Equal(["Ingen kommentar", "God tur"], request.Messages.Select(m => m.Message));
        Assert.Equal("Berg, Ola", request.Messages[1].Signature);
    }

    [Fact]
    public void A_colleague_is_found_and_called_or_texted()
    {
        using var app = new TestApp();
        var colleagues = app.GoTo<ColleaguesViewModel>("//PhoneListPage");
        app.Until(() => colleagues.FilteredPhoneListItems.OfType<ColleagueEntryViewModel>().Any());
        var colleague = colleagues.FilteredPhoneListItems.OfType<ColleagueEntryViewModel>().First();
        // Searches by the part of the display name before the comma, which is the last name, then
        // checks that every remaining entry starts with that last name.
        colleagues.SearchText = colleague.DisplayName.Split(',')[0];
        colleagues.SearchCommand.Execute();
        Assert.All(colleagues.FilteredPhoneListItems.OfType<ColleagueEntryViewModel>(), c => Assert.StartsWith(colleague.LastName, c.DisplayName));

        colleagues.GoToDetailsCommand.Execute(colleague);
        Assert.IsType<ColleagueDetailPage>(app.Shell.CurrentPage);
        // The first number is used for SMS and the second for a call; Phone.Opened records the
        // URIs the app opened, so its last two entries must be the sms: then the tel: URI.
        colleague.PhoneNumbers[0].StartSmsCommand.Execute(null);
        colleague.PhoneNumbers[1].StartPhoneDialerCommand.Execute(null);

        Assert.Equal(["sms:+4790000000", "tel:+4740000000"], Phone.Opened.TakeLast(2));
        // The displayed number is grouped with spaces, while the opened URIs use the bare digits.
        Assert.Equal("+47 90 00 00 00", colleague.PhoneNumbers[0].PhoneNumber);
    }

    /// <summary>The colleague search: every term must be in the name; quoted words count as one term.</summary>
    public sealed class ColleagueSearch
    {
        /// <summary>
        /// Display names carry a trailing space when there is no middle name. An empty search lists
        /// everyone in name order, "anne" matches both Annes, and "anne berg" needs both terms. A
        /// quoted "anne marie" counts as one term, and an unclosed quote still finds Ola.
        /// </summary>
        [Theory]
        [InlineData("", "Berg, Anne Marie|Berg, Ola |Dahl, Nils |Holm, Anne ")]
        [InlineData("anne", "Berg, Anne Marie|Holm, Anne ")]
        [InlineData("anne berg", "Berg, Anne Marie")]
        [InlineData("\"anne marie\"", "Berg, Anne Marie")]
        [InlineData("\"ola", "Berg, Ola ")]
        public async Task Every_term_must_be_found(string search, string found)
        {
            ColleagueModel Colleague(string last, string first, string middle = "") =>
                new() { LastName = last, FirstName = first, MiddleName = middle, MobilePhoneNumber = "90000000", WorkPhoneNumber = string.Empty };
            // The fake answers only GetColleaguesAsync, with four colleagues in unsorted order;
            // every other call gets a default.
            var service = Fake.Of<IColleaguesService>(m => m.Name == nameof(IColleaguesService.GetColleaguesAsync)
                ? Task.FromResult<IEnumerable<ColleagueModel>?>([Colleague("Holm", "Anne"), Colleague("Berg", "Ola"), Colleague("Berg", "Anne", "Marie"), Colleague("Dahl", "Nils")])
                : null);
            var colleagues = new ColleaguesViewModel(service);
            // Called directly to load the colleagues, since no page assigns the view model here.
            await colleagues.OnViewModelAssigned();

            colleagues.SearchText = search;
            colleagues.SearchCommand.Execute();

            Assert.Equal(found, string.Join("|", colleagues.FilteredPhoneListItems.OfType<ColleagueEntryViewModel>().Select(c => c.DisplayName)));
        }
    }
}
