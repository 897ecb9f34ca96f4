/*
 * Activation runs as one awaited sequence: check client access, fetch device-code instructions,
 * open the verification page, poll for a token, then store and select the account.
 * CompleteActivationAsync then finishes the setup. Each early failure shows an alert and returns
 * false. The services needed only after activation are resolved from the service provider at that
 * point.
 */
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Data.Resources.Activation.DataServices;
using Galbemex.Wfm.LanreRix.Data.Resources.Activation.Models;
using Galbemex.Wfm.LanreRix.Logic.Config;
using Galbemex.Wfm.LanreRix.Logic.Constants;
using Galbemex.Wfm.LanreRix.Logic.Messages;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;
using Galbemex.Wfm.LanreRix.Logic.Services.PinCode;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;
using LanreRix.ExtensionMethods;
using LanreRix.Resources;
using LanreRix.Services.ClientAccess;
using LanreRix.Services.Navigation;
using LanreRix.Services.Settings;
using LanreRix.UI.Pages.Activation.ViewModels;
using LanreRix.UI.Windows;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;

namespace LanreRix.UI.Pages.Activation.DomainModels;

/// <summary>
///     Activates the app against an employer's web API (from the QR code or a typed address): the client version is
///     checked, the device code flow signs the device in, the account is created and selected; then the consent to
///     anonymous logging is asked where the employer allows it, a required PIN code created, and the main content shown.
/// </summary>
public sealed class ActivationDomainModel
{
    private readonly IServiceProvider _ServiceProvider;
    private readonly IActivationDataService _ActivationDataService;
    private readonly IAccountService _AccountService;
    private readonly IClientAccessService _ClientAccessService;
    private readonly IAppStates _AppStates;
    private readonly IAppSettingsService _AppSettingsService;

    public ActivationDomainModel(IServiceProvider serviceProvider, IActivationDataService activationDataService, IAccountService accountService,
        IClientAccessService clientAccessService, IAppStates appStates, IAppSettingsService appSettingsService)
    {
        _ServiceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
        _ActivationDataService = activationDataService ?? throw new ArgumentNullException(nameof(activationDataService));
        _AccountService = accountService ?? throw new ArgumentNullException(nameof(accountService));
        _ClientAccessService = clientAccessService ?? throw new ArgumentNullException(nameof(clientAccessService));
        _AppStates = appStates ?? throw new ArgumentNullException(nameof(appStates));
        _AppSettingsService = appSettingsService ?? throw new ArgumentNullException(nameof(appSettingsService));
    }

    public async Task<bool> ActivateAsync(string companyName, string onPremiseUrl, string? routingId, CancellationToken cancellationToken)
    {
        // Access is checked before any device-code request. A refused client gets the
        // company-named no-access alert instead of the generic failure alert.
        if (!await _ClientAccessService.CheckClientAccessAsync(onPremiseUrl))
        {
            await _ClientAccessService.DisplayNoAccessAlert(companyName);
            return false;
        }

        // Match turns the service result into the instructions or null, so an error result and a
        // missing payload both end in the generic failure alert.
        var instructions = (await _ActivationDataService.GetDeviceCodeInstructionsAsync(onPremiseUrl, AppConstants.ClientId, AppConstants.Scope, routingId, cancellationToken))
            .Match(result => result, _ => null);
        if (instructions == null)
        {
            ShowActivationFailedAlert();
            return false;
        }

        // The browser opens only when a verification address is given; polling starts in either
        // case.
        if (!string.IsNullOrEmpty(instructions.VerificationUrl))
        {
            await Browser.OpenAsync(new Uri(instructions.VerificationUrl));
        }

        // Returns null when the code expires, or when cancellation is seen before a poll. A
        // cancellation during the wait between polls comes out of Task.Delay as an exception
        // instead.
        var token = await WaitForAccessTokenAsync(onPremiseUrl, routingId, instructions, cancellationToken);
        if (token == null)
        {
            ShowActivationFailedAlert();
            return false;
        }

        // The new account is selected before the routing id is written, because
        // UpdateSelectedAccountInformation changes whichever account is selected.
        var accountGuid = _AccountService.CreateAccount(companyName, onPremiseUrl, token.AccessToken, token.RefreshToken);
        await _AccountService.ChangeSelectedAccountAsync(accountGuid!);
        if (!string.IsNullOrEmpty(routingId))
        {
            _AccountService.UpdateSelectedAccountInformation(account => account.RoutingId = routingId);
        }

        await CompleteActivationAsync();
        return true;
    }

    private async Task<Galbemex.Wfm.LanreRix.Data.Common.Models.DeviceCodeToken?> WaitForAccessTokenAsync(string onPremiseUrl, string? routingId,
        DeviceCodeInstructions instructions, CancellationToken cancellationToken)
    {
        // ExpiresIn and Interval are both clamped to at least one second. With Interval 0 the loop
        // still waits one second instead of spinning. For example, ExpiresIn 600 and Interval 5
        // allow roughly 120 polls.
        var expiresAt = DateTime.UtcNow.AddSeconds(Math.Max(instructions.ExpiresIn, 1));
        while (DateTime.UtcNow < expiresAt && !cancellationToken.IsCancellationRequested)
        {
            // A poll that returns an error, or a token with an empty access token, counts as not
            // granted yet, and the loop keeps waiting.
            var token = (await _ActivationDataService.GetAccessTokensIsGrantedAsync(onPremiseUrl, instructions.DeviceCode, AppConstants.GrantType, routingId, AppConstants.ClientId))
                .Match(result => result, _ => null);
            if (!string.IsNullOrEmpty(token?.AccessToken))
            {
                return token;
            }

            await Task.Delay(TimeSpan.FromSeconds(Math.Max(instructions.Interval, 1)), cancellationToken);
        }

        return null;
    }

    private async Task CompleteActivationAsync()
    {
        // These steps run strictly one after another, so the main content page appears only after
        // consent and PIN creation have finished.
        _AppStates.CurrentState = AppState.Activated;
        await Bus.Default.PublishAsync(new DataOutOfSyncMessage());
        await _ServiceProvider.GetRequiredService<IApiResourceService>().RefreshAsync(CancellationToken.None);

        await AskAnonymousLoggingConsentAsync();
        await _ServiceProvider.GetRequiredService<IAuthenticationService>().EnsureRequiredPinCodeIsCreatedAsync();
        await _ServiceProvider.GetRequiredService<IAppNavigationFlowService>().GoToMainContentPageAsync();
    }

    private async Task AskAnonymousLoggingConsentAsync()
    {
        // Skipped once the user has been prompted, so a later activation does not ask again. Also
        // skipped when the feature settings return false.
        if (_AppSettingsService.PromptedWithAnonymousLogging)
        {
            return;
        }

        var domainModel = _ServiceProvider.GetRequiredService<AnonymousLoggingConsentDomainModel>();
        if (!await domainModel.GetFeatureSettingsAsync())
        {
            return;
        }

        // The close button is hidden, so the user must accept or reject. Awaiting ConsentResult
        // holds the activation until the consent view model calls SetResult.
        await Shell.Current.GoToAsync<AnonymousLoggingConsentPage>(new AnonymousLoggingConsentViewModel(domainModel, showClose: false));
        await domainModel.ConsentResult;
    }

    private static void ShowActivationFailedAlert()
        => AppDialogs.Alert(AppLocalization.Activation_Failed, AppLocalization.Activation_Title, AppLocalization.Command_Confirm);
}
