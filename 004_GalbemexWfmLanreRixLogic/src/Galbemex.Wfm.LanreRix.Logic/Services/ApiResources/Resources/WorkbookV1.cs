/*
 * Version 1.0 of the "workschedule" resource; the base supplies the key.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public sealed class WorkbookV1 : WorkbookBase
    {
        public override string Version => "1.0";
    }
}
