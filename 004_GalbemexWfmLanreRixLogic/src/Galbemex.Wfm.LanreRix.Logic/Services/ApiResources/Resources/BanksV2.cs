/*
 * Version 2.0 of the "banks" resource; the base supplies the key.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public sealed class BanksV2 : BanksBase
    {
        public override string Version => "2.0";
    }
}
