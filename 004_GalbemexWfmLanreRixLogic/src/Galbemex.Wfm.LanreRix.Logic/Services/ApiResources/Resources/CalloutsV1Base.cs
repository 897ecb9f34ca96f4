/*
 * Fixes the key "callouts" for all its versions; subclasses supply only the version string.
 */
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;

namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public abstract class CalloutsBase : IApiResource
    {
        public string Key => "callouts";
        public abstract string Version { get; }
    }
}
