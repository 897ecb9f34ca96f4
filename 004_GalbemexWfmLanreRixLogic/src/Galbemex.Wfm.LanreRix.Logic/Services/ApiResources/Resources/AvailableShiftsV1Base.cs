/*
 * Fixes the key "availableshifts" for all its versions; subclasses supply only the version string.
 */
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;

namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public abstract class AvailableShiftsBase : IApiResource
    {
        public string Key => "availableshifts";
        public abstract string Version { get; }
    }
}
