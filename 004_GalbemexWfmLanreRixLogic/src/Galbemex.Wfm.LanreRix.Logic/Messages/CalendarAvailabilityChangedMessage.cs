/*
 * Parameterless, field-free message; the type itself is the signal.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Messages
{
    public sealed class CalendarAvailabilityChangedMessage
    {
        public CalendarAvailabilityChangedMessage()
        {
        }
    }
}
