/*
 * Version 1.0 of the "banks" resource; the base supplies the key.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public sealed class BanksV1 : BanksBase
    {
        public override string Version => "1.0";
    }
}
