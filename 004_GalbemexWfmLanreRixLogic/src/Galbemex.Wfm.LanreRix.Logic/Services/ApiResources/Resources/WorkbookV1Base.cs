/*
 * Fixes the key "workschedule" for all its versions; subclasses supply only the version string.
 */
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;

namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public abstract class WorkbookBase : IApiResource
    {
        public string Key => "workschedule";
        public abstract string Version { get; }
    }
}
