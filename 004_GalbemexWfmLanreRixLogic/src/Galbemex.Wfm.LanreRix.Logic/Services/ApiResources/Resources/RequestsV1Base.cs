/*
 * Fixes the key "requests" for all its versions; subclasses supply only the version string.
 */
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;

namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public abstract class RequestsBase : IApiResource
    {
        public string Key => "requests";
        public abstract string Version { get; }
    }
}
