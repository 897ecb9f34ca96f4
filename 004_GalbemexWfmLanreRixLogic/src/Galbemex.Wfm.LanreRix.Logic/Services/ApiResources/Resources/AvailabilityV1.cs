/*
 * Version 1.0 of the availability resource; the base supplies the key.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public sealed class AvailabilityV1 : AvailabilityBase
    {
        public override string Version => "1.0";
    }
}
