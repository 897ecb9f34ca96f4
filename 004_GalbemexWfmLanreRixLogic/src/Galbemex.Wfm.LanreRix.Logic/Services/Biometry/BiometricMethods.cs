/*
 * Biometric method kinds with explicit values, so zero names no member.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.Biometry;

public enum BiometricMethods
{
    Fingerprint = 1,
    FaceRecognition = 2
}
