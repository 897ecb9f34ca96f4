/*
 * Forwards generic get and register calls to the MAUI DependencyService behind the
 * IAppDeviceDependency interface.
 */
using Microsoft.Maui.Controls;
using Galbemex.Wfm.LanreRix.ServiceLayer;

namespace LanreRix.Services.Dependency
{
    internal sealed class DeviceDependencyService : IAppDeviceDependency
    {
        /// <summary>
        /// The default GlobalInstance target makes repeated calls without an argument return the
        /// one shared instance instead of a new object.
        /// </summary>
        public T Get<T>(DependencyFetchTarget fetchTarget = DependencyFetchTarget.GlobalInstance) where T : class
        {
            return DependencyService.Get<T>(fetchTarget);
        }

        public void Register<T>() where T : class
        {
            DependencyService.Register<T>();
        }

        public void Register<T, TImpl>() where T : class where TImpl : class, T
        {
            DependencyService.Register<T, TImpl>();
        }
    }
}
