/*
 * Fixes the key "flexitime" for all its versions; subclasses supply only the version string.
 */
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;

namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public abstract class FlexiTimeBase : IApiResource
    {
        public string Key => "flexitime";
        public abstract string Version { get; }
    }
}
