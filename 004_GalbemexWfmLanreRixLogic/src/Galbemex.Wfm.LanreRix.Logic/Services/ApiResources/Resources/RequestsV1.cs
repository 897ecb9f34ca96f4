/*
 * Version 1.0 of the "requests" resource; the base class supplies the key.
 */
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;

namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public sealed class RequestsV1 : RequestsBase
    {
        public override string Version => "1.0";
    }
}
