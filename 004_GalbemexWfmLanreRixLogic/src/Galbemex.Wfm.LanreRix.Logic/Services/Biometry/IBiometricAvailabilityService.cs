/*
 * Checks whether biometrics are available at three levels: on the device hardware, for the current
 * company (asynchronous and cancellable), and for any stored account.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Galbemex.Wfm.LanreRix.Logic.Services.Biometry;

public interface IBiometricAvailabilityService
{
    Task<bool> GetIsFingerprintHardwareAvailableAsync();

    Task<bool> GetIsFaceRecognitionHardwareAvailableAsync();
    Task<bool> GetFingerprintIsAllowedByCurrentCompanyAsync(CancellationToken cancellationToken);

    Task<bool> GetFaceRecognitionIsAllowedByCurrentCompanyAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Unlike the current-company checks, this is synchronous and takes no cancellation token.
    /// </summary>
    bool GetFingerprintIsAllowedByAnyAccount();

    bool GetFaceRecognitionIsAllowedByAnyAccount();
}
