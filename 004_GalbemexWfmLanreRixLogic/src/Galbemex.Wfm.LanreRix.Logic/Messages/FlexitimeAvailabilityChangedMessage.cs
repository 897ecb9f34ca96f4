/*
 * Carries no data; subscribers react to its type only.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Messages
{
    public sealed class FlexitimeAvailabilityChangedMessage
    {
        public FlexitimeAvailabilityChangedMessage()
        {
        }
    }
}
