/*
 * Version 1.0 of the "timesheets" resource; the base supplies the key.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public sealed class TimeSheetsV1 : TimeSheetsBase
    {
        public override string Version => "1.0";
    }
}
