/*
 * Marks version 1.0 of the "extra" resource for IsResourceAvailable checks.
 */
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;

namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public sealed class ExtraV1 : IApiResource
    {
        public string Key => "extra";
        public string Version => "1.0";
    }
}
