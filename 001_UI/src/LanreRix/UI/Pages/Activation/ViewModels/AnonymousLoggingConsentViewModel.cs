/*
 * Drives the consent page. Accept and reject record the answer through the domain model, navigate
 * back, and then complete the domain model's pending result. Close only navigates back, for the
 * read-only mode.
 */
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.ExtensionMethods;
using LanreRix.UI.BaseClasses.ComponentModel;
using LanreRix.UI.Pages.Activation.DomainModels;
using Microsoft.Maui.ApplicationModel;

namespace LanreRix.UI.Pages.Activation.ViewModels;

/// <summary>
///     The consent to anonymous usage and error logging: accepted or rejected after the activation (or only read and
///     closed, from the settings).
/// </summary>
public sealed class AnonymousLoggingConsentViewModel : AppPageViewModel
{
    private const string FirebasePrivacyUrl = "https://firebase.google.com/support/privacy";

    private readonly AnonymousLoggingConsentDomainModel _DomainModel;

    public AnonymousLoggingConsentViewModel(AnonymousLoggingConsentDomainModel domainModel, bool showClose)
    {
        _DomainModel = domainModel ?? throw new ArgumentNullException(nameof(domainModel));
        // ShowClose and ShowRejectAndAccept are opposites, fixed at construction, so the page
        // shows either the close button or the two answer buttons.
        ShowClose = showClose;

        AcceptCommand = Command(nameof(AcceptCommand), async () => await AnswerAsync(true));
        RejectCommand = Command(nameof(RejectCommand), async () => await AnswerAsync(false));
        CloseCommand = Command(nameof(CloseCommand), async () => await Shell.Current.GoBackAsync());
        OpenUrlCommand = Command(nameof(OpenUrlCommand), async () => await Browser.OpenAsync(new Uri(FirebasePrivacyUrl)));
    }

    public bool ShowClose { get; }

    public bool ShowRejectAndAccept => !ShowClose;

    public ICommand AcceptCommand { get; }

    public ICommand RejectCommand { get; }

    public ICommand CloseCommand { get; }

    public ICommand OpenUrlCommand { get; }

    private async Task AnswerAsync(bool hasAcceptedLogging)
    {
        // All three settings are written before navigating back. SetResult comes last, so a caller
        // awaiting the result resumes only after the page has left.
        _DomainModel.SetPromptedWithAnonymousLogging(true);
        _DomainModel.SetAcceptedAnonymousLogging(hasAcceptedLogging);
        _DomainModel.SetAnalyticsAcceptedState(hasAcceptedLogging);
        await Shell.Current.GoBackAsync();
        _DomainModel.SetResult(hasAcceptedLogging);
    }
}
