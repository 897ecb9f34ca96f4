/*
 * Display row for one bank holding preformatted strings, where IsLocalBank is true whenever
 * Department is non-empty, which needs a department code.
 */
using Galbemex.Wfm.Mvvm;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.Pages.BankList.ViewModels
{
  public sealed class BankViewModel : ViewModelBase
  {
    public string Name { get; set; }
    public string Balance { get; set; }
    public string Department { get; set; }
    public bool IsLocalBank => !string.IsNullOrEmpty(Department);

    public BankViewModel() : base(null)
    {
    }
  }

}
