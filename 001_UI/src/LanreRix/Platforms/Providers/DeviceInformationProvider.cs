using Galbemex.Wfm.LanreRix.Data.Common.Interfaces;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;

namespace LanreRix.Platforms.Providers;

/// <summary>
///     The phone's description sent with the token requests; the hardware id is made once and kept in the preferences.
/// </summary>
public sealed class DeviceInformationProvider : IDeviceInformationProvider
{
    public string DeviceFriendlyName => DeviceInfo.Name;
    public string DeviceBrand => DeviceInfo.Manufacturer;
    public string Model => DeviceInfo.Model;
    public string Version => DeviceInfo.VersionString;
    public string PlatformName => DeviceInfo.Platform.ToString();

    public string HardwareId
    {
        get
        {
            var hardwareId = Preferences.Get(nameof(HardwareId), string.Empty);
            if (string.IsNullOrEmpty(hardwareId))
            {
                hardwareId = Guid.NewGuid().ToString();
                Preferences.Set(nameof(HardwareId), hardwareId);
            }

            return hardwareId;
        }
    }
}
