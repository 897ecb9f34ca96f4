/*
 * Version 2.0 of the "availableshifts" resource; the base supplies the key.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public sealed class AvailableShiftsV2 : AvailableShiftsBase
    {
        public override string Version => "2.0";
    }
}
