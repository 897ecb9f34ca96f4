/*
 * Version 2.1 of the "banks" resource; the base supplies the key.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public sealed class BanksV21 : BanksBase
    {
        public override string Version => "2.1";
    }
}
