namespace Galbemex.Wfm.LanreRix.Data.Common.Models;

/// <summary>
/// Describes the device to the web API; sent along with the token requests.
/// </summary>
public sealed class DeviceMetadata
{
    public string DeviceFriendlyName { get; set; }

    public string DeviceBrand { get; set; }

    public string Model { get; set; }

    public string Version { get; set; }

    public string HardwareId { get; set; }

    public string PlatformName { get; set; }
}
