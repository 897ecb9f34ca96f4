/*
 * Shows a PIN code page through Shell navigation and turns the page's callback into an awaitable
 * result. Each call resolves a domain model from the service provider and hooks its
 * PageCallbackAction to a TaskCompletionSource. It then navigates to the page with a new view
 * model, waits for the callback, and navigates back before returning the result.
 */
using Galbemex.Wfm.LanreRix.ServiceLayer.Enums;
using LanreRix.ExtensionMethods;
using LanreRix.UI.Pages.PinCode;
using LanreRix.UI.Pages.PinCode.DomainModels;
using LanreRix.UI.Pages.PinCode.ViewModels;
using Microsoft.Extensions.DependencyInjection;

namespace LanreRix.Services.PinCode;

/// <summary>
///     Shows the PIN code pages over the current page and gives their result when the user has finished (or closed) them.
/// </summary>
public sealed class PinCodePagePresenter : IPinCodePagePresenter
{
    private readonly IServiceProvider _ServiceProvider;

    public PinCodePagePresenter(IServiceProvider serviceProvider)
    {
        _ServiceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
    }

    public async Task<bool> ShowPinCodeCreationPageAsync(bool canBeClosed)
    {
        var resultTcs = new TaskCompletionSource<bool>();
        var domainModel = _ServiceProvider.GetRequiredService<PinCodeCreationDomainModel>();
        // TrySetResult ignores every callback after the first, so a second report from the page
        // doesn't throw.
        domainModel.PageCallbackAction = result => resultTcs.TrySetResult(result);

        await Shell.Current.GoToAsync<PinCodeCreationPage>(new PinCodeCreationViewModel(domainModel, canBeClosed));
        var result = await resultTcs.Task;
        // The page is left only after its result arrives, and the caller resumes only when the
        // navigation back has completed.
        await Shell.Current.GoBackAsync();
        return result;
    }

    public async Task<VerificationResult> ShowPinCodeVerificationPageAsync(bool canBeClosed, bool onlyAllowPinCode)
    {
        var resultTcs = new TaskCompletionSource<VerificationResult>();
        var domainModel = _ServiceProvider.GetRequiredService<PinCodeVerificationDomainModel>();
        domainModel.OnlyAllowPinCodeVerification = onlyAllowPinCode;
        domainModel.PageCallbackAction = result => resultTcs.TrySetResult(result);

        await Shell.Current.GoToAsync<PinCodeVerificationPage>(new PinCodeVerificationViewModel(domainModel, canBeClosed, ignoreTooManyAttemptsDelay: false));
        var result = await resultTcs.Task;
        await Shell.Current.GoBackAsync();
        return result;
    }
}
