/*
 * Builds a DeviceMetadata object by copying six values from the device information provider:
 * friendly name, brand, model, version, hardware id and platform name.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Interfaces;
using Galbemex.Wfm.LanreRix.Data.Common.Models;

namespace Galbemex.Wfm.LanreRix.Data.Common.Factories;

public sealed class DeviceMetadataFactory : IDeviceMetadataFactory
{
    private readonly IDeviceInformationProvider _DeviceInformationProvider;

    public DeviceMetadataFactory(IDeviceInformationProvider deviceInformationProvider)
    {
        _DeviceInformationProvider = deviceInformationProvider ?? throw new ArgumentNullException(nameof(deviceInformationProvider));
    }

    /// <summary>
    /// Each call reads the provider again and returns a new instance, so changing one result does
    /// not affect another.
    /// </summary>
    public DeviceMetadata Create() => new()
    {
        DeviceFriendlyName = _DeviceInformationProvider.DeviceFriendlyName,
        DeviceBrand = _DeviceInformationProvider.DeviceBrand,
        Model = _DeviceInformationProvider.Model,
        Version = _DeviceInformationProvider.Version,
        HardwareId = _DeviceInformationProvider.HardwareId,
        PlatformName = _DeviceInformationProvider.PlatformName
    };
}
