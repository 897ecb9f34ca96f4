using Galbemex.Wfm.LanreRix.ServiceLayer.DeviceProviders;

namespace LanreRix.Platforms.Providers;

/// <summary>
///     Stands in for the phone's status bar, which a platform would give and plain .NET has not: nothing is drawn,
///     only its state is kept.
/// </summary>
public sealed class StatusBarProvider : IStatusBarProvider
{
    public static bool IsTranslucent { get; private set; }

    public void SetTranslucent(bool isTranslucent) => IsTranslucent = isTranslucent;
}
