/*
 * Fixes the key "calendar" for all its versions; subclasses supply only the version string.
 */
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;

namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public abstract class CalendarBase : IApiResource
    {
        public string Key => "calendar";
        public abstract string Version { get; }
    }
}
