/*
 * Connects the privacy policy page to its own domain model, built from the app settings service.
 * Both commands forward to it, and CompletedTask lets a caller await the user's decision.
 */
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.Services.Settings;
using LanreRix.UI.BaseClasses.ComponentModel;
using LanreRix.UI.Pages.Activation.DomainModels;
using Microsoft.Extensions.DependencyInjection;

namespace LanreRix.UI.Pages.Activation.ViewModels;

/// <summary>
///     The privacy policy, accepted or rejected before the activation; <see cref="CompletedTask"/> ends with the choice.
/// </summary>
public sealed class PrivacyPolicyViewModel : AppPageViewModel
{
    private readonly PrivacyPolicyDomainModel _DomainModel;

    public PrivacyPolicyViewModel(IServiceProvider serviceProvider)
    {
        ArgumentNullException.ThrowIfNull(serviceProvider);
        // The domain model is created here rather than injected, so each view model has its own
        // and thus its own CompletedTask.
        _DomainModel = new PrivacyPolicyDomainModel(serviceProvider.GetRequiredService<IAppSettingsService>());

        AcceptCommand = Command(nameof(AcceptCommand), async () => await _DomainModel.AcceptPrivacyPolicyAction());
        RejectCommand = Command(nameof(RejectCommand), async () => await _DomainModel.RejectPrivacyPolicyAction());
    }

    public ICommand AcceptCommand { get; }

    public ICommand RejectCommand { get; }

    public Task CompletedTask => _DomainModel.CompletedTask;
}
