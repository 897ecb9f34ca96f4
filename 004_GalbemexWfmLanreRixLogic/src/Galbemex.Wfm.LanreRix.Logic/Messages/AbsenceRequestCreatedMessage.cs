/*
 * Carries no data; subscribers react to the message type alone.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Messages
{
    public sealed class AbsenceRequestCreatedMessage
    {
        public AbsenceRequestCreatedMessage()
        {
        }
    }
}
