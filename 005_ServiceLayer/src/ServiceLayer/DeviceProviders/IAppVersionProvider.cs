/*
 * Contract that supplies the application version as a read-only string.
 */
namespace Galbemex.Wfm.LanreRix.ServiceLayer.DeviceProviders;

public interface IAppVersionProvider
{
    string AppVersion { get; }
}
