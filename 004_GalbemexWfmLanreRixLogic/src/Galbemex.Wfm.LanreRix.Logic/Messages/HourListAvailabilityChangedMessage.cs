/*
 * No payload; the message type is the entire signal.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Messages
{
    public sealed class HourListAvailabilityChangedMessage
    {
        public HourListAvailabilityChangedMessage()
        {
        }
    }
}
