/*
 * Drives the colleague phone list page: it loads colleagues from the service, keeps each one that
 * has a phone number as an entry view model, and exposes a bound list of the entries matching the
 * search text, sorted by display name and split by a header row per first character. Loading runs
 * when the view model is assigned and on each data refresh request and shows the full list; the
 * search command later rebuilds the shown list from the kept entries using SearchText, without
 * calling the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using LanreRix.ExtensionMethods;
using LanreRix.UI.BaseClasses.ComponentModel;
using Galbemex.Wfm.LanreRix.Logic.Colleagues;
using Galbemex.Wfm.LanreRix.Logic.Colleagues.Models;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.Pages.Colleagues.ViewModels;

public sealed class ColleaguesViewModel : AppPageViewModel
{
    private readonly IColleaguesService _ColleaguesService;

    private readonly IProperty<string> _SearchText;
    private readonly IProperty<bool> _SearchVisibility;
    /// <summary>
    /// Every loaded entry; each filter pass reads from here, and it is created without a property
    /// name, unlike the shown list.
    /// </summary>
    private readonly IListProperty<ColleagueEntryViewModel> _AvailablePhoneListItems;
    private readonly IListProperty<ColleagueViewModelBase> _FilteredPhoneListItems;
    public ColleaguesViewModel(IColleaguesService colleaguesService) : base(null)
    {
        _ColleaguesService = colleaguesService ?? throw new ArgumentNullException(nameof(colleaguesService));

        _AvailablePhoneListItems = List<ColleagueEntryViewModel>();
        _FilteredPhoneListItems = List<ColleagueViewModelBase>(nameof(FilteredPhoneListItems));

        SearchCommand = Command(nameof(SearchCommand), SearchCommandAction);
        _SearchText = Property(nameof(SearchText), string.Empty);
        _SearchVisibility = Property(nameof(SearchVisibility), false);
        SearchVisibilityCommand = Command(nameof(SearchVisibilityCommand), SearchVisibilityCommandAction);
        GoToDetailsCommand = new AsyncRelayCommand<ColleagueEntryViewModel>(GoToDetailsCommandAction);
    }

    private Task GoToDetailsCommandAction(ColleagueEntryViewModel colleagueViewModel) => Shell.Current.GoToAsync<ColleagueDetailPage>(colleagueViewModel);

    private void SearchCommandAction()
    {
        CreateFilteredItems(SearchText);
    }

    /// <summary>
    /// With the default empty text there are no filter terms, so every kept entry passes and the
    /// whole list is shown.
    /// </summary>
    private void CreateFilteredItems(string searchText = "")
    {
        List<ColleagueEntryViewModel> colleaguesPhoneNumberItemTypes = new();

        // The terms are parsed again for each entry, giving the same result each time because
        // searchText does not change here.
        var colleagueEntryViewModels = _AvailablePhoneListItems.Where(i => ItemIsInFilter(GetFilterTerms(searchText), i)).ToList();

        if (colleagueEntryViewModels.Any()) 
        {
            colleaguesPhoneNumberItemTypes.AddRange(colleagueEntryViewModels);
        }

        _FilteredPhoneListItems.Clear();
        _FilteredPhoneListItems.AddRange(GetGroupedViewModels(colleaguesPhoneNumberItemTypes));
    }

    /// <summary>
    /// Splits the search text on spaces, but when quotes come in pairs each quoted phrase stays one
    /// term, for example ab "c d" e gives ab, e and then c d, with quoted terms after the plain
    /// words.
    /// </summary>
    private IList<string> GetFilterTerms(string searchText)
    {
        List<string> strings;
        // An even quote count, zero included, takes the phrase path; an odd count drops every
        // quote and splits the rest, so ab "c gives ab and c.
        if (searchText.ToCharArray().Count(c => c.ToString() == "\"") %2 == 0)
        {
            List<int> stringIdxnums = new();

            int index = 0;
            foreach (var c in searchText.ToCharArray())
            {
                if (c.ToString() == "\"")
                {
                    stringIdxnums.Add(index);
                }
                index++;
            }

            List<string> qotesStrings = new();

            for (int idx = 0; idx < stringIdxnums.Count; idx = idx + 2)
            {
                string extractedString = searchText.Substring(stringIdxnums[idx] + 1, stringIdxnums[idx + 1] - stringIdxnums[idx] - 1);
                string emptyString = string.Empty;
                // The padding is as long as the phrase plus its two quotes, so the replace below
                // keeps every later stored quote position valid.
                for (int emptyStringidx = 0; emptyStringidx < extractedString.Length + 2; emptyStringidx++)
                {
                    emptyString = emptyString + " ";
                }

                qotesStrings.Add(extractedString);

                // Replace blanks every copy of the phrase, so when a quoted phrase repeats, its
                // later pair extracts only spaces, which the next step drops along with empty
                // quotes.
                searchText = searchText.Replace("\"" + extractedString + "\"", emptyString);
            }

            qotesStrings.RemoveAll(s => string.IsNullOrEmpty(s.Trim()));

            strings = searchText.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
            foreach (string qotesString in qotesStrings)
            {
                strings.Add(qotesString);
            }
        }
        else
        {
            searchText = searchText.Replace("\"", string.Empty);
            strings = searchText.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        return strings;
    }

    /// <summary>
    /// An item matches only when every term occurs in its display name, ignoring case; with no
    /// terms every item matches.
    /// </summary>
    private bool ItemIsInFilter(IList<string> filterTerms, ColleagueEntryViewModel item)
    {
        if (!filterTerms.Any())
            return true;

        var input = item.DisplayName;

        bool result = true; // assume all filter terms are found
        // need to ensure all filter terms are included in input
        foreach (var fiterString in filterTerms) 
        {
            if (!input.ToLower().Contains(fiterString.ToLower())) 
            {
                result = false; // filter item false if there is at least one term not included
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// While IsWorking is true a call returns at once, so a refresh requested during a running one
    /// does not start a second load.
    /// </summary>
    public async Task RefreshPhoneListItemsAsync()
    {
        if (IsWorking)
            return;

        await ProgressScopeAsync(async () =>
        {
            _AvailablePhoneListItems.Clear();

            _FilteredPhoneListItems.Clear();

            var colleagues = await _ColleaguesService.GetColleaguesAsync(CancellationToken.None);

            // A missing result counts as no colleagues; numbers are compared only with the empty
            // string, so a null number passes this test.
            var filteredItems = (colleagues ?? Array.Empty<ColleagueModel>())
                .Where(colleague => colleague.MobilePhoneNumber != string.Empty || colleague.WorkPhoneNumber != string.Empty)
                .ToList();

            var colleaguesViewModels = CreateColleagueEntryViewModels(filteredItems);

            _AvailablePhoneListItems.AddRange(colleaguesViewModels);

            // Rebuilt with no terms, so after a reload the whole list shows even if SearchText is
            // set.
            CreateFilteredItems();
        });
    }

    private IEnumerable<ColleagueEntryViewModel> CreateColleagueEntryViewModels(IEnumerable<ColleagueModel> colleaguesModels) 
    {
        return colleaguesModels.Select(p => new ColleagueEntryViewModel(OwnerContext, p)).ToList();
    }

    private IEnumerable<ColleagueViewModelBase> GetGroupedViewModels(IEnumerable<ColleagueEntryViewModel> colleaguesViewModels)
    {
        List<ColleagueEntryViewModel> colleagueViewModels = colleaguesViewModels.ToList();
        if (!colleagueViewModels.Any()) 
            return colleagueViewModels;

        // Sorting before ToLookup makes the groups appear in sorted order, each with its entries
        // sorted, since a lookup keeps the order in which keys and items first appear.
        var items = colleagueViewModels
            .OrderBy(p => p.DisplayName)
            .ToLookup(GetColleagueGroupLetter);
        
        List<ColleagueViewModelBase> groupedViewmodels = new();

        foreach (var item in items)
        {
            // Header
            groupedViewmodels.Add(new ColleagueHeaderViewModel(OwnerContext, item.Key));
            groupedViewmodels.AddRange(item);
        }

        return groupedViewmodels;

    }

    private static string GetColleagueGroupLetter(ColleagueEntryViewModel p)
    {
        if (string.IsNullOrEmpty(p.DisplayName))
        {
            return string.Empty;
        }

        var name = p.DisplayName[0].ToString();
        // The first character is used as is, so upper and lower case starts form separate groups,
        // while a leading digit parses as a number, putting names beginning with 4 or 9 in one #
        // group.
        return int.TryParse(name, out _) ? "#" : name;
    }

    public IList<ColleagueViewModelBase> FilteredPhoneListItems => _FilteredPhoneListItems;

    public ICommand SearchCommand { get; }

    public ICommand SearchVisibilityCommand { get; }

    public string SearchText { get => _SearchText.Value; set => _SearchText.Value = value; }

    public bool SearchVisibility { get => _SearchVisibility.Value; set => _SearchVisibility.Value = value; }

    private void SearchVisibilityCommandAction()
    {
        SearchVisibility = !SearchVisibility;
    }

    public override async Task OnViewModelAssigned()
    {
        await RefreshPhoneListItemsAsync();
    }

    protected override async void OnDataRefreshRequest(RefreshRequestReason refreshRequestReason)
    {
        await RefreshPhoneListItemsAsync();
    }

    public System.Windows.Input.ICommand GoToDetailsCommand { get; }
}
