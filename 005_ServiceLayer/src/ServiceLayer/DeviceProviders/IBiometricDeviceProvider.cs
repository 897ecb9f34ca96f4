using System.Threading;
using System.Threading.Tasks;

namespace Galbemex.Wfm.LanreRix.ServiceLayer.DeviceProviders;

public interface IBiometricDeviceProvider
{
    Task<bool> GetIsFingerprintAvailableAsync();

    /// <summary>
    /// Returns whether the device has support for Face Recognition (not if the user has enabled it or not)
    /// </summary>
    bool IsFaceRecognitionAvailable { get; }
    Task<VerificationResults> AuthenticateAsync(string title, string reason, CancellationToken cancellationToken = default);
}

public enum VerificationResults
{
    Verified = 0,
    Failed,
    Unknown,
    AccessToBiometricsPreviouslyDenied,
    Canceled,
    BiometricUnavailable,
    NotAllowed = 7,
    HardwareUnavailable,
    ConfigurationUnavailable,
    CannotCheck
}
