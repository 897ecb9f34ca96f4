/*
 * Version 3.0 of the "callouts" resource; the base supplies the key.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public sealed class CalloutsV3 : CalloutsBase
    {
        public override string Version => "3.0";
    }
}
