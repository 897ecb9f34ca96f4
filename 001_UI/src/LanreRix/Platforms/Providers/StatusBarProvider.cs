using Galbemex.Wfm.LanreRix.ServiceLayer.DeviceProviders;

namespace LanreRix.Platforms.Providers;

/// <summary>
///     The status bar of the phone: the stand-in phone has none to draw, so only its state is kept.
/// </summary>
public sealed class StatusBarProvider : IStatusBarProvider
{
    public static bool IsTranslucent { get; private set; }

    public void SetTranslucent(bool isTranslucent) => IsTranslucent = isTranslucent;
}
