/*
 * Holds nothing; its type alone informs subscribers.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Messages
{
    public sealed class WorkbookAvailabilityChangedMessage
    {
        public WorkbookAvailabilityChangedMessage()
        {
        }
    }
}
