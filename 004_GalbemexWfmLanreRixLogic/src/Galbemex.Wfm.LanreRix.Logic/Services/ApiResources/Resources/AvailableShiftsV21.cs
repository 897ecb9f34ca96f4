/*
 * Version 2.1 of the "availableshifts" resource; the base supplies the key.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public sealed class AvailableShiftsV21 : AvailableShiftsBase
    {
        public override string Version => "2.1";
    }
}
