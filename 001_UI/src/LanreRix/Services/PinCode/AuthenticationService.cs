/*
 * Runs the PIN code flows on the PIN code pages and uses the PIN code settings to decide whether a
 * page may be closed and whether a flow may run. A PIN code required by the account or the feature
 * settings makes creation unclosable and blocks removal. Verification is skipped while no PIN code
 * is stored. Change and removal pass onlyAllowPinCode as true to the verification page.
 */
using Galbemex.Wfm.LanreRix.Logic.Services.PinCode;
using Galbemex.Wfm.LanreRix.ServiceLayer.Enums;

namespace LanreRix.Services.PinCode;

/// <summary>
///     Creating, verifying, changing and removing the PIN code through its pages; a PIN code that the employer requires
///     can't be closed away.
/// </summary>
public sealed class AuthenticationService : IAuthenticationService
{
    private readonly IPinCodePagePresenter _PinCodePagePresenter;
    private readonly IPinCodeSettings _PinCodeSettings;

    public AuthenticationService(IPinCodePagePresenter pinCodePagePresenter, IPinCodeSettings pinCodeSettings)
    {
        _PinCodePagePresenter = pinCodePagePresenter ?? throw new ArgumentNullException(nameof(pinCodePagePresenter));
        _PinCodeSettings = pinCodeSettings ?? throw new ArgumentNullException(nameof(pinCodeSettings));
    }

    public async Task<bool> CreateAsync(bool canBeClosedIfAllowed)
    {
        // Closing is allowed only when the caller allows it and no PIN code is required; a caller
        // passing true with a required PIN code still gets an unclosable page.
        var canBeClosed = canBeClosedIfAllowed && !await _PinCodeSettings.IsPinCodeRequiredAsync(CancellationToken.None);
        return await _PinCodePagePresenter.ShowPinCodeCreationPageAsync(canBeClosed);
    }

    public async Task<bool> VerifyAsync(bool canBeClosedIfAllowed)
    {
        if (!_PinCodeSettings.GetPinCodeIsCreated())
        {
            // With no stored PIN code there is nothing to verify, so the caller goes on as if
            // verification had succeeded.
            return true;
        }

        var result = await _PinCodePagePresenter.ShowPinCodeVerificationPageAsync(canBeClosedIfAllowed, onlyAllowPinCode: false);
        // Every result except Cancelled counts as success.
        return result != VerificationResult.Cancelled;
    }

    public async Task<bool> ChangePinCodeAsync()
    {
        var result = await _PinCodePagePresenter.ShowPinCodeVerificationPageAsync(canBeClosed: true, onlyAllowPinCode: true);
        // The && short-circuits, so the creation page appears only after a verification that
        // wasn't cancelled.
        return result != VerificationResult.Cancelled && await _PinCodePagePresenter.ShowPinCodeCreationPageAsync(canBeClosed: true);
    }

    public async Task<bool> RemoveAsync(bool canBeClosedIfAllowed)
    {
        if (await _PinCodeSettings.IsPinCodeRequiredAsync(CancellationToken.None))
        {
            // A required PIN code can't be removed, so no page is shown and the call reports
            // failure.
            return false;
        }

        var result = await _PinCodePagePresenter.ShowPinCodeVerificationPageAsync(canBeClosedIfAllowed, onlyAllowPinCode: true);
        if (result == VerificationResult.Cancelled)
        {
            return false;
        }

        _PinCodeSettings.RemovePinCode();
        return true;
    }

    public async Task<bool> EnsureRequiredPinCodeIsCreatedAsync()
    {
        if (_PinCodeSettings.GetPinCodeIsCreated() || !await _PinCodeSettings.IsPinCodeRequiredAsync(CancellationToken.None))
        {
            return true;
        }

        // Reached only when no PIN code exists and one is required, so the creation page is shown
        // unclosable.
        return await CreateAsync(canBeClosedIfAllowed: false);
    }
}
