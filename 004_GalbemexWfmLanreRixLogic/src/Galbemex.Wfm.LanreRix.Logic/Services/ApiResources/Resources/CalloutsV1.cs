/*
 * Version 1.0 of the "callouts" resource; the base supplies the key.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public sealed class CalloutsV1 : CalloutsBase
    {
        public override string Version => "1.0";
    }
}
