/*
 * Carries nothing; the message type alone is what subscribers handle.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Messages
{
    public sealed class AvailabilityAvailabilityChangedMessage
    {
        public AvailabilityAvailabilityChangedMessage()
        {
        }
    }
}
