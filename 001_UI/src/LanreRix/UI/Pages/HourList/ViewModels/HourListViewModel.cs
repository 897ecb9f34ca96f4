/*
 * Shows the accounting items that GetAccountingItems returns when given false, each wrapped in an
 * AccountingItemViewModel that shares the page's owner context and service. Items load when the
 * view model is assigned and on every data refresh request. A load asked for while other work is
 * running is skipped, not queued, so the list keeps its last contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LanreRix.UI.BaseClasses.ComponentModel;
using Galbemex.Wfm.LanreRix.Logic.HourList;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.Pages.HourList.ViewModels
{
    /// <summary>
    ///     The user's hour list: the accounting items that are still to be transferred, each to be signed or opened.
    /// </summary>
    public sealed class HourListViewModel : AppPageViewModel
    {
        readonly IHourListService _HourListService;
        readonly IListProperty<AccountingItemViewModel> _AccountingItems;

        /// <exception cref="ArgumentNullException">If <paramref name="hourListService"> is <see langword="null"/></exception>
        public HourListViewModel(IHourListService hourListService)
            : base(null)
        {
            _HourListService = hourListService ?? throw new ArgumentNullException(nameof(hourListService));

            _AccountingItems = List<AccountingItemViewModel>(nameof(AccountingItems));
        }

        public IList<AccountingItemViewModel> AccountingItems => _AccountingItems;

        public override Task OnViewModelAssigned() => RefreshAccountingItemsAsync();

        protected override async void OnDataRefreshRequest(RefreshRequestReason refreshRequestReason)
        {
            await RefreshAccountingItemsAsync();
        }

        async Task RefreshAccountingItemsAsync()
        {
            // Unlike the requests page, a refresh arriving during work is dropped and nothing
            // marks it for later.
            if (IsWorking)
                return;

            await ProgressScopeAsync(async () =>
            {
                // The new items are fetched before the old ones are disposed, so a failing fetch
                // leaves the current list in place.
                var accountingItems = await _HourListService.GetAccountingItems(false, CancellationToken.None);

                // Each load creates fresh item view models, so the ones being replaced are
                // disposed before the list is cleared.
                foreach (var item in _AccountingItems)
                    item.Dispose();

                _AccountingItems.Clear();
                _AccountingItems.AddRange(accountingItems
                    .Select(model => new AccountingItemViewModel(OwnerContext, model, _HourListService))
                    .ToList());
            });
        }
    }
}
