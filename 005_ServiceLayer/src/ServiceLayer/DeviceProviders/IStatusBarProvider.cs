/*
 * Contract with one call that toggles the status bar's translucency.
 */
namespace Galbemex.Wfm.LanreRix.ServiceLayer.DeviceProviders;

public interface IStatusBarProvider
{
    void SetTranslucent(bool isTranslucent);
}
