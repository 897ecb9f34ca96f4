/*
 * Page view model that loads banks from the service and exposes them as a bindable list of display
 * rows. Loading runs when the view model is assigned and on each data refresh request, and both go
 * through RefreshBanksAsync, which converts every BankModel with BankViewModelParser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using LanreRix.UI.Pages.BankList.Helpers;
using LanreRix.UI.BaseClasses.ComponentModel;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.LanreRix.Logic.BankList;
using Galbemex.Wfm.LanreRix.Logic.BankList.Models;

namespace LanreRix.UI.Pages.BankList.ViewModels
{
  public sealed class BankListViewModel : AppPageViewModel
  {
    private readonly IBankListService _BankListService;
    private readonly IListProperty<BankViewModel> _Banks;

    public IList<BankViewModel> Banks => _Banks;

    public BankListViewModel(IBankListService bankListService) : base(null)
    {
      _BankListService = bankListService ?? throw new ArgumentNullException(paramName: nameof(bankListService));
      
      _Banks = List<BankViewModel>(nameof(Banks));
    }

    public override Task OnViewModelAssigned() => RefreshBanksAsync();

    protected async override void OnDataRefreshRequest(RefreshRequestReason refreshRequestReason)
    {
      await RefreshBanksAsync();
    }

    private IEnumerable<BankViewModel> CreateBankViewModels(IEnumerable<BankModel> banks)
    {
      // A null result yields no rows, and ToList runs the parsers once per bank before the rows
      // are added.
      return (banks == null) ? Array.Empty<BankViewModel>() : banks.Select(bankModel => new BankViewModel()
      {
        Name = BankViewModelParser.ParseName(bankModel),
        Balance = BankViewModelParser.ParseBalance(bankModel),
        Department = BankViewModelParser.ParseDepartment(bankModel)
      }).ToList();
    }

    private async Task RefreshBanksAsync()
    {
      // A refresh requested while IsWorking is set returns at once and is dropped, not queued.
      if (IsWorking) return;

      await ProgressScopeAsync(async () => 
      {
        var fetchBanksResult = await _BankListService.GetBankListAsync(CancellationToken.None);

        // The list is cleared only after the fetch completes, so a fetch that throws leaves the
        // previous rows in place.
        _Banks.Clear();
        
        var banks = CreateBankViewModels(fetchBanksResult);
        _Banks.AddRange(banks);
      });
    }
  }
}
