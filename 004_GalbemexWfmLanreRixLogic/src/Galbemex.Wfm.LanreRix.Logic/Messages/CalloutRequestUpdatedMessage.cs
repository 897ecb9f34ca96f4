/*
 * Memberless message; subscribers learn nothing beyond its type.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Messages
{
    public sealed class CalloutRequestUpdatedMessage
    {
        public CalloutRequestUpdatedMessage()
        {
        }
    }
}
