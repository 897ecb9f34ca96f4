/*
 * Version 1.0 of the "availableshifts" resource; the base supplies the key.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public sealed class AvailableShiftsV1 : AvailableShiftsBase
    {
        public override string Version => "1.0";
    }
}
