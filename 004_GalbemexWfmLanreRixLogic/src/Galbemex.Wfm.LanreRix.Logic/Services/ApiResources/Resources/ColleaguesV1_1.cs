/*
 * Version 1.1 of the "colleagues" resource; the base supplies the key.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public sealed class ColleaguesV1_1 : ColleaguesBase
    {
        public override string Version => "1.1";
    }
}
