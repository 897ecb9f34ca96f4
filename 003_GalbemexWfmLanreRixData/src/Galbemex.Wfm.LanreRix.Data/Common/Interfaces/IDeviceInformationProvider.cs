/*
 * Reports the running device's friendly name, brand, model, version, hardware id and platform
 * name.
 */
namespace Galbemex.Wfm.LanreRix.Data.Common.Interfaces;

public interface IDeviceInformationProvider
{
    public string DeviceFriendlyName { get; }
    public string DeviceBrand { get; }
    public string Model { get; }
    public string Version { get; }
    public string HardwareId { get; }
    public string PlatformName { get; }
}
