/*
 * Fixes the key "colleagues" for all its versions; subclasses supply only the version string.
 */
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;

namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public abstract class ColleaguesBase : IApiResource
    {
        public string Key => "colleagues";
        public abstract string Version { get; }
    }
}
