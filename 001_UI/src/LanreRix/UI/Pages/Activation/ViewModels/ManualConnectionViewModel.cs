/*
 * Turns a typed address into an activation. The connect command stays disabled until the trimmed
 * text parses as an absolute URI. It then hands the host as company name, and the parsed URI as
 * address, to the activation domain model.
 */
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.ExtensionMethods;
using LanreRix.UI.BaseClasses.ComponentModel;
using LanreRix.UI.Pages.Activation.DomainModels;

namespace LanreRix.UI.Pages.Activation.ViewModels;

/// <summary>
///     Activating with the typed address of the employer's web API (the company is named by its host).
/// </summary>
public sealed class ManualConnectionViewModel : AppPageViewModel
{
    private readonly ActivationDomainModel _DomainModel;
    private readonly IProperty<string> _ManualUrl;

    public ManualConnectionViewModel(ActivationDomainModel domainModel)
    {
        _DomainModel = domainModel ?? throw new ArgumentNullException(nameof(domainModel));
        _ManualUrl = Property(nameof(ManualUrl), string.Empty);

        // Besides parsing, the check requires that no work is running. A bare host name without a
        // scheme is not absolute, so it keeps the command disabled.
        ConnectCommand = Command(nameof(ConnectCommand), async () => await ProgressScopeAsync(ConnectAsync),
            () => !IsWorking && Uri.TryCreate(_ManualUrl.Value?.Trim(), UriKind.Absolute, out _));
        GoToHelpPageCommand = Command(nameof(GoToHelpPageCommand), async () => await Shell.Current.GoToAsync<ActivationHelpPage>());
    }

    public string ManualUrl
    {
        get => _ManualUrl.Value;
        set => _ManualUrl.Value = value;
    }

    public ICommand ConnectCommand { get; }

    public ICommand GoToHelpPageCommand { get; }

    private Task ConnectAsync()
    {
        var url = new Uri(_ManualUrl.Value.Trim());
        // A typed address carries no routing id, so none is stored on the account.
        return _DomainModel.ActivateAsync(url.Host, url.ToString(), null, CancellationToken.None);
    }
}
