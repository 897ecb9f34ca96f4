/*
 * Lists the user's requests for the selected date interval as RequestDetailViewModels. Every
 * interval ends one year after today and starts 1, 3, 6 or 12 months back; the one-month interval
 * is selected at first. A refresh runs when the view model is assigned, on each data refresh
 * request and when the interval changes. A refresh asked for while work is running is remembered
 * and run once the current load ends.
 */
using CommunityToolkit.Mvvm.Input;
using Galbemex.Wfm.LanreRix.Core.Intervals;
using Galbemex.Wfm.LanreRix.Logic.Requests;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.ExtensionMethods;
using LanreRix.UI.BaseClasses.ComponentModel;

namespace LanreRix.UI.Pages.Requests.ViewModels;

/// <summary>
///     The user's requests within the selected period (from some months back to a year ahead); a tapped request opens
///     its detail.
/// </summary>
public sealed class RequestsViewModel : AppPageViewModel
{
    /// <summary>
    /// Months back of each offered interval, in picker order.
    /// </summary>
    private static readonly int[] _MonthsBack = [1, 3, 6, 12];

    private readonly IRequestsService _RequestsService;
    private readonly IListProperty<Interval<DateTime>> _DateIntervals;
    private readonly IProperty<Interval<DateTime>> _SelectedDateInterval;
    private readonly IListProperty<RequestDetailViewModel> _Requests;
    private bool _RefreshPending;

    public RequestsViewModel(IRequestsService requestsService) : base(null)
    {
        _RequestsService = requestsService ?? throw new ArgumentNullException(nameof(requestsService));

        // The bounds are computed from today once, at construction.
        _DateIntervals = List(nameof(DateIntervals),
            _MonthsBack.Select(months => new Interval<DateTime>(DateTime.Today.AddMonths(-months), DateTime.Today.AddYears(1))));
        _SelectedDateInterval = Property(nameof(SelectedDateInterval), _DateIntervals.First());
        _Requests = List<RequestDetailViewModel>(nameof(Requests));

        GoToDetailsCommand = new AsyncRelayCommand<RequestDetailViewModel>(request => Shell.Current.GoToAsync<RequestDetailPage>(request));

        WhenChanged(_SelectedDateInterval, async () => await RefreshRequestsAsync());
    }

    public IList<Interval<DateTime>> DateIntervals => _DateIntervals;

    public Interval<DateTime> SelectedDateInterval
    {
        get => _SelectedDateInterval.Value;
        set => _SelectedDateInterval.Value = value;
    }

    public IList<RequestDetailViewModel> Requests => _Requests;

    public System.Windows.Input.ICommand GoToDetailsCommand { get; }

    public override Task OnViewModelAssigned() => RefreshRequestsAsync();

    protected override async void OnDataRefreshRequest(RefreshRequestReason refreshRequestReason)
    {
        await RefreshRequestsAsync();
    }

    private async Task RefreshRequestsAsync()
    {
        if (IsWorking)
        {
            // This is a flag, not a queue: several requests during one load lead to a single extra
            // load, which reads the interval selected at that time.
            _RefreshPending = true;
            return;
        }

        _RefreshPending = false;
        // With no interval selected, nothing is fetched and the list is left as it is.
        if (SelectedDateInterval is not { } interval) return;

        await ProgressScopeAsync(async () =>
        {
            var requests = await _RequestsService.GetRequestsAsync(interval.Start, interval.End, CancellationToken.None);

            _Requests.Clear();
            _Requests.AddRange(requests.Select(request => new RequestDetailViewModel(OwnerContext, _RequestsService, request)).ToList());
        });

        // Runs again when a request arrived during this load, so the list matches the latest
        // selection.
        if (_RefreshPending) await RefreshRequestsAsync();
    }
}
