/*
 * Version 1.1 of the "config" resource; the base supplies the key.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public sealed class ConfigV1_1 : ConfigBase
    {
        public override string Version => "1.1";
    }
}
