/*
 * Holds PIN code state: whether a PIN is required or has been created, the PIN itself, the chosen
 * biometric option, and the invalid-entry fail count and delay-until timestamp. Only
 * IsPinCodeRequiredAsync is asynchronous.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.Enums;

namespace Galbemex.Wfm.LanreRix.Logic.Services.PinCode;

public interface IPinCodeSettings
{
    Task<bool> IsPinCodeRequiredAsync(CancellationToken cancellationToken);
    void SetPinCode(string pinCode);
    void RemovePinCode();
    bool GetPinCodeIsCreated();
    BiometricOptions GetBiometricOption();
    void SetBiometricMethod(BiometricOptions method);

    DateTime GetInvalidPinCodeDelayUntilTimestamp();

    /// <summary>
    /// This setter returns a DateTime instead of void.
    /// </summary>
    DateTime SetInvalidPinCodeDelayUntilTimestamp(DateTime delayUntilTimestamp);

    int GetInvalidPinCodeFailCount();

    void SetInvalidPinCodeFailCount(int pinCodeFailCount);
}
