/*
 * Immutable pair of the biometric method that was used and the verification result it produced,
 * both set once in the constructor.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.Biometry
{
    using Galbemex.Wfm.LanreRix.ServiceLayer.DeviceProviders;

    public sealed class BiometricAuthenticationResult
    {
        public BiometricAuthenticationResult(BiometricMethods biometricMethod, VerificationResults verificationResult)
        {
            BiometricMethod = biometricMethod;
            VerificationResult = verificationResult;
        }

        public BiometricMethods BiometricMethod { get; }

        public VerificationResults VerificationResult { get; }
    }
}
