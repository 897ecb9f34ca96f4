/*
 * Marks version 6.0 of the "absences" resource for IsResourceAvailable checks.
 */
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;

namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public sealed class AbsencesV6 : IApiResource
    {
        public string Key => "absences";
        public string Version => "6.0";
    }
}
