/*
 * Holds no state; receivers act purely on the message type.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Messages
{
    public sealed class CalloutRequestCreatedMessage
    {
        public CalloutRequestCreatedMessage()
        {
        }
    }
}
