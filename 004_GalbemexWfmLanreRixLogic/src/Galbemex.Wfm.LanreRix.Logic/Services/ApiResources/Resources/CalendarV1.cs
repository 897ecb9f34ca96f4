/*
 * Version 1.0 of the "calendar" resource; the base supplies the key.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public sealed class CalendarV1 : CalendarBase
    {
        public override string Version => "1.0";
    }
}
