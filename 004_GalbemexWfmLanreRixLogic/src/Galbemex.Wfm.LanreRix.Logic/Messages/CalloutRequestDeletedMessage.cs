/*
 * Carries no values; its type alone informs any subscriber.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Messages
{
    public sealed class CalloutRequestDeletedMessage
    {
        public CalloutRequestDeletedMessage()
        {
        }
    }
}
