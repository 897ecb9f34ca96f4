/*
 * Shows the PIN code creation and verification pages and returns their results.
 */
using Galbemex.Wfm.LanreRix.ServiceLayer.Enums;

namespace LanreRix.Services.PinCode;

public interface IPinCodePagePresenter
{
    Task<bool> ShowPinCodeCreationPageAsync(bool canBeClosed);

    Task<VerificationResult> ShowPinCodeVerificationPageAsync(bool canBeClosed, bool onlyAllowPinCode);
}
