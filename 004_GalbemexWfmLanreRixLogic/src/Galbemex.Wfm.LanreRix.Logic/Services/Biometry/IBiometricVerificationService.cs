/*
 * Contract for running biometric authentication, either in general or for one BiometricMethods
 * value, for verifying a method, and for asking a running operation to cancel.
 */
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.ServiceLayer.DeviceProviders;

namespace Galbemex.Wfm.LanreRix.Logic.Services.Biometry;

public interface IBiometricVerificationService
{
    Task<BiometricAuthenticationResult> AuthenticateAsync(CancellationToken cancellationToken);
    /// <summary>
    /// Unlike AuthenticateAsync, this result is nullable, so callers must check for null.
    /// </summary>
    Task<BiometricAuthenticationResult?> AuthenticateBiometricMethodAsync(BiometricMethods biometricMethod, CancellationToken cancellationToken);

    Task<VerificationResults> VerifyBiometricMethodAsync(BiometricMethods biometricMethod);

    void TryCancel();
}
