/*
 * Version 1.0 of the "flexitime" resource; the base supplies the key.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public sealed class FlexiTimeV1 : FlexiTimeBase
    {
        public override string Version => "1.0";
    }
}
