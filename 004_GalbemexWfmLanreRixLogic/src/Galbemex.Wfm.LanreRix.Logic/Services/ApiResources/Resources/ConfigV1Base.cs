/*
 * Fixes the key "config" for all its versions; subclasses supply only the version string.
 */
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;

namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public abstract class ConfigBase : IApiResource
    {
        public string Key => "config";
        public abstract string Version { get; }
    }
}
