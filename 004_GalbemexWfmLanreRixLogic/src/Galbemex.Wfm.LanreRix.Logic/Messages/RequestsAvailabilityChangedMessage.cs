/*
 * Field-free message; receivers respond only to its type.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Messages
{
    public sealed class RequestsAvailabilityChangedMessage
    {
        public RequestsAvailabilityChangedMessage()
        {
        }
    }
}
