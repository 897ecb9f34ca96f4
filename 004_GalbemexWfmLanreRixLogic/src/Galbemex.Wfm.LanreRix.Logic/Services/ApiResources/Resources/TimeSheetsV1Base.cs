/*
 * Fixes the key "timesheets" for all its versions; subclasses supply only the version string.
 */
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;

namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public abstract class TimeSheetsBase : IApiResource
    {
        public string Key => "timesheets";
        public abstract string Version { get; }
    }
}
