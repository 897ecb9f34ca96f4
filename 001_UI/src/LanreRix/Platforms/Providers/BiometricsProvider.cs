// Stands in for the phone's biometric sensor (Android BiometricPrompt / iOS LocalAuthentication), which a platform
// would give and plain .NET has not: it reports a fingerprint enrolled and accepts, so the app's own biometric path
// runs; Refuse makes it decline (as a user whose finger is not recognised).
using Galbemex.Wfm.LanreRix.ServiceLayer.DeviceProviders;

namespace LanreRix.Platforms.Providers;

public sealed class BiometricsProvider : IBiometricDeviceProvider
{
    public static bool Refuse { get; set; }

    public Task<bool> GetIsFingerprintAvailableAsync() => Task.FromResult(true);

    public bool IsFaceRecognitionAvailable => false;

    public Task<VerificationResults> AuthenticateAsync(string title, string reason, CancellationToken cancellationToken = default)
    {
        if (cancellationToken.IsCancellationRequested)
        {
            return Task.FromResult(VerificationResults.Canceled);
        }

        return Task.FromResult(Refuse ? VerificationResults.Failed : VerificationResults.Verified);
    }
}
