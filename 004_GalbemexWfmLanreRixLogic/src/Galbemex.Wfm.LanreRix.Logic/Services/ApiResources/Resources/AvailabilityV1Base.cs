/*
 * Fixes the key "availability" for all its versions; subclasses supply only the version string.
 */
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;

namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public abstract class AvailabilityBase : IApiResource
    {
        public string Key => "availability";
        public abstract string Version { get; }
    }
}
