/*
 * Data-free marker; only the message type tells subscribers anything.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Messages
{
    public sealed class AbsenceRequestUpdatedMessage
    {
        public AbsenceRequestUpdatedMessage()
        {
        }
    }
}
