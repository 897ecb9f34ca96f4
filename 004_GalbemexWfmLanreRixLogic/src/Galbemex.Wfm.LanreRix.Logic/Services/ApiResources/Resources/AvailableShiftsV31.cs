/*
 * Version 3.1 of the "availableshifts" resource; the base supplies the key.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public sealed class AvailableShiftsV31 : AvailableShiftsBase
    {
        public override string Version => "3.1";
    }
}
