/*
 * Fixes the key "banks" for all its versions; subclasses supply only the version string.
 */
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;

namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public abstract class BanksBase : IApiResource
    {
        public string Key => "banks";
        public abstract string Version { get; }
    }
}
