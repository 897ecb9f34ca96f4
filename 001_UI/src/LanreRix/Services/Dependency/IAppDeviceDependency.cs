// In the service layer's namespace, as its users name it; kept in the app because it names MAUI's DependencyFetchTarget.
using Microsoft.Maui.Controls;

namespace Galbemex.Wfm.LanreRix.ServiceLayer;

/// <summary>
/// Registers and resolves services by type; Get fetches the global instance unless told otherwise.
/// </summary>
public interface IAppDeviceDependency
{
    T Get<T>(DependencyFetchTarget fetchTarget = DependencyFetchTarget.GlobalInstance) where T : class;

    void Register<T>() where T : class;

    void Register<T, TImpl>() where T : class where TImpl : class, T;
}
