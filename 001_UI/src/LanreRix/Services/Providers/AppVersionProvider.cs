/*
 * Gives the app's version string as MAUI's AppInfo reports it.
 */
using Galbemex.Wfm.LanreRix.ServiceLayer.DeviceProviders;
using Microsoft.Maui.ApplicationModel;

namespace LanreRix.Services.Providers;

public sealed class AppVersionProvider : IAppVersionProvider
{
    public string AppVersion => AppInfo.VersionString;
}
