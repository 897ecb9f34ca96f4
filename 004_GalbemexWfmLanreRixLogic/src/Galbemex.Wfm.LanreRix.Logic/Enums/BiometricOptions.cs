/*
 * None is value zero, so an unset field reads as None, not Off.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Enums;

public enum BiometricOptions
{
    None,
    Off,
    Fingerprint,
    FaceRecognition
}
