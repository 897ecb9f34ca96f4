/*
 * Values held by IAppStates.LastVerificationType: none, PIN, fingerprint, face recognition or
 * cancelled.
 */
namespace Galbemex.Wfm.LanreRix.ServiceLayer.Enums;

public enum VerificationResult
{
    None,
    PinCode,
    Fingerprint,
    FaceRecognition,
    Cancelled
}
