/*
 * Empty marker message; only its type carries meaning to receivers.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Messages
{
    public sealed class AvailableShiftsAvailabilityChangedMessage
    {
        public AvailableShiftsAvailabilityChangedMessage()
        {
        }
    }
}
