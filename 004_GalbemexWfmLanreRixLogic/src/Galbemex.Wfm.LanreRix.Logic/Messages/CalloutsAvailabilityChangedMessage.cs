/*
 * Has no properties; the type itself is the notification.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Messages
{
    public sealed class CalloutsAvailabilityChangedMessage
    {
        public CalloutsAvailabilityChangedMessage()
        {
        }
    }
}
