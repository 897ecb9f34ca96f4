/*
 * Version 2.0 of the "callouts" resource; the base supplies the key.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public sealed class CalloutsV2 : CalloutsBase
    {
        public override string Version => "2.0";
    }
}
