/*
 * Produces a DeviceMetadata object through one parameterless Create call.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Models;

namespace Galbemex.Wfm.LanreRix.Data.Common.Factories;

public interface IDeviceMetadataFactory
{
    DeviceMetadata Create();
}
