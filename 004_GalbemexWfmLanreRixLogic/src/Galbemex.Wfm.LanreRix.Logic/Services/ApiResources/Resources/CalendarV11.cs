/*
 * Version 1.1 of the "calendar" resource; the base supplies the key.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources
{
    public sealed class CalendarV11 : CalendarBase
    {
        public override string Version => "1.1";
    }
}
