using Galbemex.Wfm.Mvvm;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.Pages.Extra.ViewModels;

/// <summary>
///     An overtime code (reason code) or project of an extra request.
/// </summary>
public sealed class ReasonCodeViewModel : ViewModelBase
{
    public ReasonCodeViewModel(IOwnerContext ownerContext, string key, string code, string name) : base(ownerContext)
    {
        Key = key ?? throw new ArgumentNullException(nameof(key));
        Code = code;
        Name = name;
    }

    public string Key { get; }
    public string Code { get; }
    public string Name { get; }
    public string DisplayName => $"{Code} - {Name}";

    public override string ToString() => DisplayName;
}
